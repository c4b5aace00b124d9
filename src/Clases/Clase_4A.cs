/*
 * Holds fourteen text values for one record. Each value sits behind a property whose setter stores
 * a differing value and raises a shared HaCambiado flag, so callers can tell whether anything was
 * edited. The flag is true on every new instance, and only code in the same assembly can set it
 * back to false. Two constructors fill the fields, either with empty strings or with supplied
 * values. The Clase method blanks the fields again without going through the setters.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Because the type is marked serializable, formatter-based serialization writes the private
    /// fields, including _haCambiado and _validar, and restores them without running a constructor
    /// or the field initializer, so a deserialized object keeps whatever flag values it had when
    /// written.
    /// </summary>
    [Serializable()]
    public class Clase_4A
    {
        private string _eqpId;
        public string EqpId
        {
            get { return _eqpId; }
            // Every setter here uses the same rule: string inequality compares content, so
            // assigning an equal value is a no-op and leaves the flag as it was, while any real
            // change stores the value and sets HaCambiado to true. Example: with EqpId holding an
            // empty string, assigning an empty string changes nothing, but assigning null stores
            // null and marks the object changed because the two differ.
            set
            {
                if (_eqpId != value)
                {
                    _eqpId = value;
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
        private string _codigo;
        public string Codigo
        {
            get { return _codigo; }
            set
            {
                if (_codigo != value)
                {
                    _codigo = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nEquipo;
        public string NEquipo
        {
            get { return _nEquipo; }
            set
            {
                if (_nEquipo != value)
                {
                    _nEquipo = value;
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
        private string _anchodeBanda;
        public string AnchodeBanda
        {
            get { return _anchodeBanda; }
            set
            {
                if (_anchodeBanda != value)
                {
                    _anchodeBanda = value;
                    HaCambiado = true;
                }
            }
        }
        private string _separaciontxrx;
        public string Separaciontxrx
        {
            get { return _separaciontxrx; }
            set
            {
                if (_separaciontxrx != value)
                {
                    _separaciontxrx = value;
                    HaCambiado = true;
                }
            }
        }
        private string _modulacion;
        public string Modulacion
        {
            get { return _modulacion; }
            set
            {
                if (_modulacion != value)
                {
                    _modulacion = value;
                    HaCambiado = true;
                }
            }
        }
        private string _velocidadtx;
        public string Velocidadtx
        {
            get { return _velocidadtx; }
            set
            {
                if (_velocidadtx != value)
                {
                    _velocidadtx = value;
                    HaCambiado = true;
                }
            }
        }
        private string _potencia;
        public string Potencia
        {
            get { return _potencia; }
            set
            {
                if (_potencia != value)
                {
                    _potencia = value;
                    HaCambiado = true;
                }
            }
        }
        private string _rangoOpeeracion;
        public string RangoOpeeracion
        {
            get { return _rangoOpeeracion; }
            set
            {
                if (_rangoOpeeracion != value)
                {
                    _rangoOpeeracion = value;
                    HaCambiado = true;
                }
            }
        }
        private string _sencibilidad;
        public string Sencibilidad
        {
            get { return _sencibilidad; }
            set
            {
                if (_sencibilidad != value)
                {
                    _sencibilidad = value;
                    HaCambiado = true;
                }
            }
        }
        private string _maximaDesviacionF;
        public string MaximaDesviacionF
        {
            get { return _maximaDesviacionF; }
            set
            {
                if (_maximaDesviacionF != value)
                {
                    _maximaDesviacionF = value;
                    HaCambiado = true;
                }
            }
        }
        private bool _validar;
        /// <summary>
        /// Has no setter logic and does not raise HaCambiado; it defaults to false and, like the
        /// change flag, can be assigned only from inside the assembly.
        /// </summary>
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }
        /// <summary>
        /// The initializer runs before either constructor body, so both constructors leave the flag
        /// true; the property setters only ever set it to true, never false.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// An ordinary method, not a constructor, despite its name, so it can be called on an
        /// existing object at any time; because it writes the backing fields directly, even a
        /// populated object blanked this way keeps its previous HaCambiado value, and Validar is
        /// kept as well.
        /// </summary>
        public void Clase()
        {
            _eqpId = string.Empty;
            _tipo = string.Empty;
            _codigo = string.Empty;
            _nEquipo = string.Empty;
            _marca = string.Empty;
            _modelo = string.Empty;
            _anchodeBanda = string.Empty;
            _separaciontxrx = string.Empty;
            _modulacion = string.Empty;
            _velocidadtx = string.Empty;
            _potencia = string.Empty;
            _rangoOpeeracion = string.Empty;
            _sencibilidad = string.Empty;
            _maximaDesviacionF = string.Empty;
        }
        /// <summary>
        /// Starting every field as an empty string means the getters return empty rather than null
        /// on a fresh object.
        /// </summary>
        public Clase_4A()
        {
            _eqpId = String.Empty;
            _tipo = String.Empty;
            _codigo = String.Empty;
            _nEquipo = String.Empty;
            _marca = String.Empty;
            _modelo = String.Empty;
            _anchodeBanda = String.Empty;
            _separaciontxrx = String.Empty;
            _modulacion = String.Empty;
            _velocidadtx = String.Empty;
            _potencia = String.Empty;
            _rangoOpeeracion = String.Empty;
            _sencibilidad = String.Empty;
            _maximaDesviacionF = String.Empty;
        }
        /// <summary>
        /// Arguments go straight into the fields, bypassing the setters and their comparisons, so
        /// null arguments are kept as null and the flag stays at its initial true.
        /// </summary>
        public Clase_4A(string eqpId, string tipo, string codigo, string nEquipo, string marca, string modelo,
            string anchodeBanda, string separaciontxrx, string modulacion, string velocidadtx,
            string potencia, string rangoOpeeracion, string sencibilidad, string maximaDesviacionF)
        {
            _eqpId = eqpId;
            _tipo = tipo;
            _codigo = codigo;
            _nEquipo = nEquipo;
            _marca = marca;
            _modelo = modelo;
            _anchodeBanda = anchodeBanda;
            _separaciontxrx = separaciontxrx;
            _modulacion = modulacion;
            _velocidadtx = velocidadtx;
            _potencia = potencia;
            _rangoOpeeracion = rangoOpeeracion;
            _sencibilidad = sencibilidad;
            _maximaDesviacionF = maximaDesviacionF;
        }
    }
}
