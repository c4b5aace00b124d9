/*
 * Holds 19 text fields describing a structure, and tracks whether any field was edited. The fields
 * cover identifiers, type, height, administrative location, node name, and coordinates split into
 * degree, minute and second parts. Every setter stores the new value and sets HaCambiado only when
 * it differs from the current one. Both constructors and the Clase method write fields directly,
 * leaving HaCambiado at its initial true or at its current value. The flag and Validar can be set
 * only from inside the same assembly.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Clase_2A
    {
        /// <summary>
        /// Backing fields stay private so every outside change goes through a setter and its
        /// comparison.
        /// </summary>
        private string _idEstructura;
        public string IdEstructura
        {
            get { return _idEstructura; }
            set
            {
                // The comparison is ordinal, so a value equal character for character is ignored.
                // Any difference counts, including case or a trailing space such as "10" versus
                // "10 ".
                if (_idEstructura != value)
                {
                    _idEstructura = value;
                    // Raising the flag is the only side effect of a setter; no event or
                    // notification is sent.
                    HaCambiado = true;
                }
            }
        }
        private string _sidId;
        public string SidId
        {
            get { return _sidId; }
            set
            {
                if (_sidId != value)
                {
                    _sidId = value;
                    HaCambiado = true;
                }
            }
        }
        private string _tcsId;
        public string TcsId
        {
            get { return _tcsId; }
            set
            {
                if (_tcsId != value)
                {
                    _tcsId = value;
                    HaCambiado = true;
                }
            }
        }
        private string _tipoEstructura;
        public string TipoEstructura
        {
            get { return _tipoEstructura; }
            set
            {
                if (_tipoEstructura != value)
                {
                    _tipoEstructura = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Height is stored as text, so "12" and "12.0" are different values to the change check
        /// even though they mean the same number.
        /// </summary>
        private string _alturaEstructura;
        public string AlturaEstructura
        {
            get { return _alturaEstructura; }
            set
            {
                if (_alturaEstructura != value)
                {
                    _alturaEstructura = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Provincia, Canton, Parroquia and Localidad are independent strings; the class does not
        /// check that one lies within another.
        /// </summary>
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
        private string _canton;
        public string Canton
        {
            get { return _canton; }
            set
            {
                if (_canton != value)
                {
                    _canton = value;
                    HaCambiado = true;
                }
            }
        }
        private string _parroquia;
        public string Parroquia
        {
            get { return _parroquia; }
            set
            {
                if (_parroquia != value)
                {
                    _parroquia = value;
                    HaCambiado = true;
                }
            }
        }
        private string _localidad;
        public string Localidad
        {
            get { return _localidad; }
            set
            {
                if (_localidad != value)
                {
                    _localidad = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nombreNodo;
        public string NombreNodo
        {
            get { return _nombreNodo; }
            set
            {
                if (_nombreNodo != value)
                {
                    _nombreNodo = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Latitude is split into three separate strings that the class never combines or
        /// range-checks, so a minute value of "75" is stored as it is. Any decimal value is left to
        /// the caller: 0 degrees 30 minutes 36 seconds gives 0 + 30/60 + 36/3600 = 0.51.
        /// </summary>
        private string _gradoLatitud;
        public string GradoLatitud
        {
            get { return _gradoLatitud; }
            set
            {
                if (_gradoLatitud != value)
                {
                    _gradoLatitud = value;
                    HaCambiado = true;
                }
            }
        }
        private string _minutoLatitud;
        public string MinutoLatitud
        {
            get { return _minutoLatitud; }
            set
            {
                if (_minutoLatitud != value)
                {
                    _minutoLatitud = value;
                    HaCambiado = true;
                }
            }
        }
        private string _segundoLatitud;
        public string SegundoLatitud
        {
            get { return _segundoLatitud; }
            set
            {
                if (_segundoLatitud != value)
                {
                    _segundoLatitud = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// UbicacionLatitud is a fourth latitude string. Nothing links it to the degree, minute and
        /// second parts, so changing one does not update the others.
        /// </summary>
        private string _ubicacionLatitud;
        public string UbicacionLatitud
        {
            get { return _ubicacionLatitud; }
            set
            {
                if (_ubicacionLatitud != value)
                {
                    _ubicacionLatitud = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Longitude uses the same degree, minute and second split as latitude, with the same lack
        /// of range checks.
        /// </summary>
        private string _gradoLongitud;
        public string GradoLongitud
        {
            get { return _gradoLongitud; }
            set
            {
                if (_gradoLongitud != value)
                {
                    _gradoLongitud = value;
                    HaCambiado = true;
                }
            }
        }
        private string _minutoLongitud;
        public string MinutoLongitud
        {
            get { return _minutoLongitud; }
            set
            {
                if (_minutoLongitud != value)
                {
                    _minutoLongitud = value;
                    HaCambiado = true;
                }
            }
        }
        private string _segundoLongitud;
        public string SegundoLongitud
        {
            get { return _segundoLongitud; }
            set
            {
                if (_segundoLongitud != value)
                {
                    _segundoLongitud = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// RegistroEstructura and CodigoEstructura are separate from IdEstructura. The class
        /// enforces no uniqueness or relation among any of its identifiers.
        /// </summary>
        private string _registroEstructura;
        public string RegistroEstructura
        {
            get { return _registroEstructura; }
            set
            {
                if (_registroEstructura != value)
                {
                    _registroEstructura = value;
                    HaCambiado = true;
                }
            }
        }
        private string _codigoEstructura;
        public string CodigoEstructura
        {
            get { return _codigoEstructura; }
            set
            {
                if (_codigoEstructura != value)
                {
                    _codigoEstructura = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Validar is only read here. It defaults to false, and code in this assembly sets it
        /// through the internal setter.
        /// </summary>
        private bool _validar;
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }
        /// <summary>
        /// Starting at true means any instance built by either constructor reports itself as
        /// modified until code in this assembly clears the flag.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// Ordinary void method named Clase. It empties all 19 fields in place without going
        /// through the setters, so the reset does not raise the change flag.
        /// </summary>
        public void Clase()
        {
            _idEstructura = string.Empty;
            _sidId = string.Empty;
            _tcsId = string.Empty;
            _tipoEstructura = string.Empty;
            _alturaEstructura = string.Empty;
            _provincia = string.Empty;
            _canton = string.Empty;
            _parroquia = string.Empty;
            _localidad = string.Empty;
            _nombreNodo = string.Empty;
            _gradoLatitud = string.Empty;
            _minutoLatitud = string.Empty;
            _segundoLatitud = string.Empty;
            _ubicacionLatitud = string.Empty;
            _gradoLongitud = string.Empty;
            _minutoLongitud = string.Empty;
            _segundoLongitud = string.Empty;
            _registroEstructura = string.Empty;
            _codigoEstructura = string.Empty;
        }
        /// <summary>
        /// Each field starts as an empty string, so reading any property right away is null-free. A
        /// first assignment of "" then leaves HaCambiado unchanged, while any other value raises
        /// it.
        /// </summary>
        public Clase_2A()
        {
            _idEstructura = String.Empty;
            _sidId = String.Empty;
            _tcsId = String.Empty;
            _tipoEstructura = String.Empty;
            _alturaEstructura = String.Empty;
            _provincia = String.Empty;
            _canton = String.Empty;
            _parroquia = String.Empty;
            _localidad = String.Empty;
            _nombreNodo = String.Empty;
            _gradoLatitud = String.Empty;
            _minutoLatitud = String.Empty;
            _segundoLatitud = String.Empty;
            _ubicacionLatitud = String.Empty;
            _gradoLongitud = String.Empty;
            _minutoLongitud = String.Empty;
            _segundoLongitud = String.Empty;
            _registroEstructura = String.Empty;
            _codigoEstructura = String.Empty;
        }
        /// <summary>
        /// Positional constructor that maps the 19 arguments to the fields in declaration order and
        /// stores nulls as given. The latitude and longitude parts are adjacent string parameters,
        /// so passing them in the wrong order compiles and swaps the coordinates.
        /// </summary>
        public Clase_2A(string idEstructura, string sidId, string tcsId, string tipoEstructura,
            string alturaEstructura, string provincia, string canton, string parroquia, string localidad,
            string nombreNodo, string gradoLatitud, string minutoLatitud, string segundoLatitud,
            string ubicacionLatitud, string gradoLongitud, string minutoLongitud, string segundoLongitud,
            string registroEstructura, string codigoEstructura)
        {
            _idEstructura = idEstructura;
            _sidId = sidId;
            _tcsId = tcsId;
            _tipoEstructura = tipoEstructura;
            _alturaEstructura = alturaEstructura;
            _provincia = provincia;
            _canton = canton;
            _parroquia = parroquia;
            _localidad = localidad;
            _nombreNodo = nombreNodo;
            _gradoLatitud = gradoLatitud;
            _minutoLatitud = minutoLatitud;
            _segundoLatitud = segundoLatitud;
            _ubicacionLatitud = ubicacionLatitud;
            _gradoLongitud = gradoLongitud;
            _minutoLongitud = minutoLongitud;
            _segundoLongitud = segundoLongitud;
            _registroEstructura = registroEstructura;
            _codigoEstructura = codigoEstructura;
        }
    }
}
