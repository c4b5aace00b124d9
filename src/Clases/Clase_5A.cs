/*
 * Holds fourteen text values describing one record, including counts that are kept as strings. It
 * uses the same edit tracking as the other record classes here: each property setter stores a
 * differing value and sets HaCambiado. The flag is true from construction, whichever constructor
 * runs, and can be cleared only from within the assembly. The parameterless constructor and the
 * Clase method both leave every field as an empty string, while the other constructor copies its
 * fourteen arguments in the order declared.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Marked serializable, so a formatter-based round trip restores the private fields as stored,
    /// change flag included, instead of resetting it to true.
    /// </summary>
    [Serializable()]
    public class Clase_5A
    {
        private string _nCircuito;
        public string NCircuito
        {
            get { return _nCircuito; }
            set
            {
                // Each setter in this class compares by string content before writing.
                // Re-assigning the current value is ignored, so reading a value and writing it
                // back never marks the object changed; only a differing value, null included, sets
                // the flag.
                if (_nCircuito != value)
                {
                    _nCircuito = value;
                    HaCambiado = true;
                }
            }
        }
        private string _modoOperacion;
        public string ModoOperacion
        {
            get { return _modoOperacion; }
            set
            {
                if (_modoOperacion != value)
                {
                    _modoOperacion = value;
                    HaCambiado = true;
                }
            }
        }
        private string _bandaFrecuencia;
        public string BandaFrecuencia
        {
            get { return _bandaFrecuencia; }
            set
            {
                if (_bandaFrecuencia != value)
                {
                    _bandaFrecuencia = value;
                    HaCambiado = true;
                }
            }
        }
        private string _bandaTX;
        public string BandaTX
        {
            get { return _bandaTX; }
            set
            {
                if (_bandaTX != value)
                {
                    _bandaTX = value;
                    HaCambiado = true;
                }
            }
        }
        private string _bandaRx;
        public string BandaRx
        {
            get { return _bandaRx; }
            set
            {
                if (_bandaRx != value)
                {
                    _bandaRx = value;
                    HaCambiado = true;
                }
            }
        }
        private string _anchuraBanda;
        public string AnchuraBanda
        {
            get { return _anchuraBanda; }
            set
            {
                if (_anchuraBanda != value)
                {
                    _anchuraBanda = value;
                    HaCambiado = true;
                }
            }
        }
        private string _potenciaSalida;
        public string PotenciaSalida
        {
            get { return _potenciaSalida; }
            set
            {
                if (_potenciaSalida != value)
                {
                    _potenciaSalida = value;
                    HaCambiado = true;
                }
            }
        }
        private string _claseEmision;
        public string ClaseEmision
        {
            get { return _claseEmision; }
            set
            {
                if (_claseEmision != value)
                {
                    _claseEmision = value;
                    HaCambiado = true;
                }
            }
        }
        private string _provincia;
        public string Provincia
        {
            get { return _provincia; }
            set
            {
                if (_provincia != value)
                {
                    _provincia = value;
                    HaCambiado = true;
                }
            }
        }
        private string _ciudad;
        public string Ciudad
        {
            get { return _ciudad; }
            set
            {
                if (_ciudad != value)
                {
                    _ciudad = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// The four count properties from here on are plain strings with no numeric parsing or
        /// range check, so "3" and "03" count as different values and switching between them marks
        /// the object changed.
        /// </summary>
        private string _nRepetidoras;
        public string NRepetidoras
        {
            get { return _nRepetidoras; }
            set
            {
                if (_nRepetidoras != value)
                {
                    _nRepetidoras = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nFijas;
        public string NFijas
        {
            get { return _nFijas; }
            set
            {
                if (_nFijas != value)
                {
                    _nFijas = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nMoviles;
        public string NMoviles
        {
            get { return _nMoviles; }
            set
            {
                if (_nMoviles != value)
                {
                    _nMoviles = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nPortatiles;
        public string NPortatiles
        {
            get { return _nPortatiles; }
            set
            {
                if (_nPortatiles != value)
                {
                    _nPortatiles = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Validar is independent of the change tracking: it defaults to false, is set only from
        /// inside the assembly, and assigning it never touches HaCambiado.
        /// </summary>
        private bool _validar;
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }
        /// <summary>
        /// The property setters can only raise this flag; lowering it requires assembly-internal
        /// code to assign false through the internal setter.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación de la base de datos
        // Como el valor predeterminado es true, todos los nuevos deberían pasar a la base
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// Despite the name this is a regular method, callable on an existing object. It overwrites
        /// all fourteen fields with empty strings through the fields rather than the properties, so
        /// the reset is not recorded in HaCambiado.
        /// </summary>
        public void Clase()
        {
            _nCircuito = string.Empty;
            _modoOperacion = string.Empty;
            _bandaFrecuencia = string.Empty;
            _bandaTX = string.Empty;
            _bandaRx = string.Empty;
            _anchuraBanda = string.Empty;
            _potenciaSalida = string.Empty;
            _claseEmision = string.Empty;
            _provincia = string.Empty;
            _ciudad = string.Empty;
            _nRepetidoras = string.Empty;
            _nFijas = string.Empty;
            _nMoviles = string.Empty;
            _nPortatiles = string.Empty;
        }
        /// <summary>
        /// Fields start empty instead of null, so code that reads them, for example to concatenate
        /// or measure length, does not need a null check on a new object.
        /// </summary>
        public Clase_5A()
        {
            _nCircuito = String.Empty;
            _modoOperacion = String.Empty;
            _bandaFrecuencia = String.Empty;
            _bandaTX = String.Empty;
            _bandaRx = String.Empty;
            _anchuraBanda = String.Empty;
            _potenciaSalida = String.Empty;
            _claseEmision = String.Empty;
            _provincia = String.Empty;
            _ciudad = String.Empty;
            _nRepetidoras = String.Empty;
            _nFijas = String.Empty;
            _nMoviles = String.Empty;
            _nPortatiles = String.Empty;
        }
        /// <summary>
        /// All fourteen parameters are strings taken positionally, so passing two in the wrong
        /// order compiles without complaint. Each value is stored as given, null included, and no
        /// setter runs, leaving the flag at true.
        /// </summary>
        public Clase_5A(string nCircuito, string modoOperacion, string bandaFrecuencia, string bandaTX,
            string bandaRx, string anchuraBanda, string potenciaSalida, string claseEmision,
            string provincia, string ciudad, string nRepetidoras, string nFijas, string nMoviles,
            string nPortatiles)
        {
            _nCircuito = nCircuito;
            _modoOperacion = modoOperacion;
            _bandaFrecuencia = bandaFrecuencia;
            _bandaTX = bandaTX;
            _bandaRx = bandaRx;
            _anchuraBanda = anchuraBanda;
            _potenciaSalida = potenciaSalida;
            _claseEmision = claseEmision;
            _provincia = provincia;
            _ciudad = ciudad;
            _nRepetidoras = nRepetidoras;
            _nFijas = nFijas;
            _nMoviles = nMoviles;
            _nPortatiles = nPortatiles;
        }
    }
}
