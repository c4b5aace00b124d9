/*
 * Holds 14 text fields for one item and tracks edits through HaCambiado. The fields are
 * identifiers, make and model, a frequency range, and values named for type, impedance,
 * polarization, gain, diameter, azimuth, angle and height. Each setter writes the value and flags
 * the object only when the new value differs from the stored one under ordinal string comparison.
 * The constructors and the Clase method write fields directly, so they leave the flag alone. The
 * flag starts true, and only code in the same assembly can clear it or set Validar.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Clase_3A
    {
        /// <summary>
        /// Codigo, IdMarca and EanIdent are three independent identifier strings. None is derived
        /// from another, and none is checked for format or uniqueness.
        /// </summary>
        private string _codigo;
        public string Codigo
        {
            get { return _codigo; }
            set
            {
                // Same ordinal comparison as every setter here: only a value that differs in at
                // least one character stores and flags.
                if (_codigo != value)
                {
                    _codigo = value;
                    HaCambiado = true;
                }
            }
        }
        private string _idMarca;
        public string IdMarca
        {
            get { return _idMarca; }
            set
            {
                if (_idMarca != value)
                {
                    _idMarca = value;
                    HaCambiado = true;
                }
            }
        }
        private string _eanIdent;
        public string EanIdent
        {
            get { return _eanIdent; }
            set
            {
                if (_eanIdent != value)
                {
                    _eanIdent = value;
                    HaCambiado = true;
                }
            }
        }
        private string _marca;
        public string Marca
        {
            get { return _marca; }
            set
            {
                if (_marca != value)
                {
                    _marca = value;
                    HaCambiado = true;
                }
            }
        }
        private string _modelo;
        public string Modelo
        {
            get { return _modelo; }
            set
            {
                if (_modelo != value)
                {
                    _modelo = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// RangoFrecuencias is one string, not a pair of numbers. A range such as "144-148" must be
        /// split and parsed by whoever uses it, and the change check compares the whole text.
        /// </summary>
        private string _rangoFrecuencias;
        public string RangoFrecuencias
        {
            get { return _rangoFrecuencias; }
            set
            {
                if (_rangoFrecuencias != value)
                {
                    _rangoFrecuencias = value;
                    HaCambiado = true;
                }
            }
        }
        private string _tipo;
        public string Tipo
        {
            get { return _tipo; }
            set
            {
                if (_tipo != value)
                {
                    _tipo = value;
                    HaCambiado = true;
                }
            }
        }
        private string _impedancia;
        public string Impedancia
        {
            get { return _impedancia; }
            set
            {
                if (_impedancia != value)
                {
                    _impedancia = value;
                    HaCambiado = true;
                }
            }
        }
        private string _polarizacion;
        public string Polarizacion
        {
            get { return _polarizacion; }
            set
            {
                if (_polarizacion != value)
                {
                    _polarizacion = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Gain, diameter, azimuth, angle and height are numbers kept as text. No unit or range is
        /// checked, so an azimuth of "400" is accepted and stored unchanged.
        /// </summary>
        private string _ganancia;
        public string Ganancia
        {
            get { return _ganancia; }
            set
            {
                if (_ganancia != value)
                {
                    _ganancia = value;
                    HaCambiado = true;
                }
            }
        }
        private string _diametro;
        public string Diametro
        {
            get { return _diametro; }
            set
            {
                if (_diametro != value)
                {
                    _diametro = value;
                    HaCambiado = true;
                }
            }
        }
        private string _azimut;
        public string Azimut
        {
            get { return _azimut; }
            set
            {
                if (_azimut != value)
                {
                    _azimut = value;
                    HaCambiado = true;
                }
            }
        }
        private string _angulo;
        public string Angulo
        {
            get { return _angulo; }
            set
            {
                if (_angulo != value)
                {
                    _angulo = value;
                    HaCambiado = true;
                }
            }
        }
        private string _altura;
        public string Altura
        {
            get { return _altura; }
            set
            {
                if (_altura != value)
                {
                    _altura = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Defaults to false and is never changed inside this class; only code in this assembly can
        /// set it.
        /// </summary>
        private bool _validar;
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }
        /// <summary>
        /// True from construction, including after the full constructor, so a new instance counts
        /// as modified. Once cleared, any differing assignment through a setter raises it again.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// Void method, not a constructor. It empties all 14 fields directly and bypasses the
        /// setters, so HaCambiado and Validar keep whatever values they had.
        /// </summary>
        public void Clase()
        {
            _codigo = string.Empty;
            _idMarca = string.Empty;
            _eanIdent = string.Empty;
            _marca = string.Empty;
            _modelo = string.Empty;
            _rangoFrecuencias = string.Empty;
            _tipo = string.Empty;
            _impedancia = string.Empty;
            _polarizacion = string.Empty;
            _ganancia = string.Empty;
            _diametro = string.Empty;
            _azimut = string.Empty;
            _angulo = string.Empty;
            _altura = string.Empty;
        }
        /// <summary>
        /// Leaves every field as an empty string, so a first assignment of "" does not raise the
        /// change flag.
        /// </summary>
        public Clase_3A()
        {
            _codigo = String.Empty;
            _idMarca = String.Empty;
            _eanIdent = String.Empty;
            _marca = String.Empty;
            _modelo = String.Empty;
            _rangoFrecuencias = String.Empty;
            _tipo = String.Empty;
            _impedancia = String.Empty;
            _polarizacion = String.Empty;
            _ganancia = String.Empty;
            _diametro = String.Empty;
            _azimut = String.Empty;
            _angulo = String.Empty;
            _altura = String.Empty;
        }
        /// <summary>
        /// Positional constructor that stores the 14 arguments in the fields without checks, nulls
        /// included. The object still reports HaCambiado as true afterwards.
        /// </summary>
        public Clase_3A(string codigo, string idMarca, string eanIdent, string marca, string modelo,
            string rangoFrecuencias, string tipo, string impedancia, string polarizacion, string ganancia,
            string diametro, string azimut, string angulo, string altura)
        {
            _codigo = codigo;
            _idMarca = idMarca;
            _eanIdent = eanIdent;
            _marca = marca;
            _modelo = modelo;
            _rangoFrecuencias = rangoFrecuencias;
            _tipo = tipo;
            _impedancia = impedancia;
            _polarizacion = polarizacion;
            _ganancia = ganancia;
            _diametro = diametro;
            _azimut = azimut;
            _angulo = angulo;
            _altura = altura;
        }
    }
}
