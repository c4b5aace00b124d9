/*
 * Holds 22 text fields of one record, named for a concession, a company, its legal representative
 * and a procedure, and tracks whether any of them was edited. Each setter compares the incoming
 * value with the stored one, and only when they differ does it store the value and raise
 * HaCambiado. Both constructors and the Clase method write the fields directly, so they never
 * touch the flag. HaCambiado starts true for every new instance. Only code inside the same
 * assembly can set it or Validar, which lets that code mark a record as unchanged and then detect
 * later edits through the setters.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Clase_1B
    {
        /// <summary>
        /// Kept private so the setter is the only public way to change the value, which is what
        /// lets HaCambiado notice the edit.
        /// </summary>
        private string _idConsecionario;
        public string IdConsecionario
        {
            get { return _idConsecionario; }
            set
            {
                // String != is an ordinal, case-sensitive value comparison. Assigning "ABC" over
                // "ABC" leaves HaCambiado as it was, while "abc" over "ABC", or "" over null,
                // counts as a change.
                if (_idConsecionario != value)
                {
                    _idConsecionario = value;
                    // Setters only ever raise the flag, never lower it, so assigning the original
                    // value back after an edit does not clear it.
                    HaCambiado = true;
                }
            }
        }
        private string _admanNumber;
        public string AdManNumber
        {
            get { return _admanNumber; }
            set
            {
                if (_admanNumber != value)
                {
                    _admanNumber = value;
                    HaCambiado = true;
                }
            }
        }
        private string _tomofojas;
        public string TomoFojas
        {
            get { return _tomofojas; }
            set
            {
                if (_tomofojas != value)
                {
                    _tomofojas = value;
                    HaCambiado = true;
                }
            }
        }
        private string _objetoSolicitud;
        public string ObjetoSolicitud
        {
            get { return _objetoSolicitud; }
            set
            {
                if (_objetoSolicitud != value)
                {
                    _objetoSolicitud = value;
                    HaCambiado = true;
                }
            }
        }
        private string _tipoUso;
        public string TipoUso
        {
            get { return _tipoUso; }
            set
            {
                if (_tipoUso != value)
                {
                    _tipoUso = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Ruc is plain text, so leading zeros and any separators are kept exactly as assigned, and
        /// a version without them is a different value to the change check.
        /// </summary>
        private string _ruc;
        public string Ruc
        {
            get { return _ruc; }
            set
            {
                if (_ruc != value)
                {
                    _ruc = value;
                    HaCambiado = true;
                }
            }
        }
        private string _actividadEmpresa;
        public string ActividadEmpresa
        {
            get { return _actividadEmpresa; }
            set
            {
                if (_actividadEmpresa != value)
                {
                    _actividadEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nombreEmpresa;
        public string NombreEmpresa
        {
            get { return _nombreEmpresa; }
            set
            {
                if (_nombreEmpresa != value)
                {
                    _nombreEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        private string _provinciaEmpresa;
        public string ProvinciaEmpresa
        {
            get { return _provinciaEmpresa; }
            set
            {
                if (_provinciaEmpresa != value)
                {
                    _provinciaEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        private string _ciudadEmpresa;
        public string CiudadEmpresa
        {
            get { return _ciudadEmpresa; }
            set
            {
                if (_ciudadEmpresa != value)
                {
                    _ciudadEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        private string _direccionEmpresa;
        public string DireccionEmpresa
        {
            get { return _direccionEmpresa; }
            set
            {
                if (_direccionEmpresa != value)
                {
                    _direccionEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        private string _telefonoEmpresa;
        public string TelefonoEmpresa
        {
            get { return _telefonoEmpresa; }
            set
            {
                if (_telefonoEmpresa != value)
                {
                    _telefonoEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// The property is CorreoEmpresa, but its backing field is _mailEmpresa and the constructor
        /// parameter is mailEmpresa. A search for one of these names will not find the others.
        /// </summary>
        private string _mailEmpresa;
        public string CorreoEmpresa
        {
            get { return _mailEmpresa; }
            set
            {
                if (_mailEmpresa != value)
                {
                    _mailEmpresa = value;
                    HaCambiado = true;
                }
            }
        }
        private string _cedulaRepresentanteLegal;
        /// <summary>
        /// The representative's identity number is text as well, so leading zeros survive, which a
        /// numeric type would drop.
        /// </summary>
        public string CedulaRepresentanteLegal
        {
            get { return _cedulaRepresentanteLegal; }
            set
            {
                if (_cedulaRepresentanteLegal != value)
                {
                    _cedulaRepresentanteLegal = value;
                    HaCambiado = true;
                }
            }
        }
        private string _nombresRepresentanteLegal;
        public string NombresRepresentanteLegal
        {
            get { return _nombresRepresentanteLegal; }
            set
            {
                if (_nombresRepresentanteLegal != value)
                {
                    _nombresRepresentanteLegal = value;
                    HaCambiado = true;
                }
            }
        }
        private string _apellidoPaternoRepresentanteLegal;
        public string ApellidoPaternoRepresentanteLegal
        {
            get { return _apellidoPaternoRepresentanteLegal; }
            set
            {
                if (_apellidoPaternoRepresentanteLegal != value)
                {
                    _apellidoPaternoRepresentanteLegal = value;
                    HaCambiado = true;
                }
            }
        }
        private string _apellidoMaternoRepresentanteLegal;
        public string ApellidoMaternoRepresentanteLegal
        {
            get { return _apellidoMaternoRepresentanteLegal; }
            set
            {
                if (_apellidoMaternoRepresentanteLegal != value)
                {
                    _apellidoMaternoRepresentanteLegal = value;
                    HaCambiado = true;
                }
            }
        }
        private string _cargoRepresentante;
        public string CargoRepresentante
        {
            get { return _cargoRepresentante; }
            set
            {
                if (_cargoRepresentante != value)
                {
                    _cargoRepresentante = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// _mailRepresentante is a separate field from _mailEmpresa; setting one never changes the
        /// other.
        /// </summary>
        private string _mailRepresentante;
        public string MailRepresentante
        {
            get { return _mailRepresentante; }
            set
            {
                if (_mailRepresentante != value)
                {
                    _mailRepresentante = value;
                    HaCambiado = true;
                }
            }
        }
        private string _numeroTramite;
        public string NumeroTramite
        {
            get { return _numeroTramite; }
            set
            {
                if (_numeroTramite != value)
                {
                    _numeroTramite = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// FechaTramite is a string, not a DateTime, and no format is checked. The same day written
        /// with and without leading zeros counts as two different values, and raises HaCambiado
        /// when one replaces the other.
        /// </summary>
        private string _fechaTramite;
        public string FechaTramite
        {
            get { return _fechaTramite; }
            set
            {
                if (_fechaTramite != value)
                {
                    _fechaTramite = value;
                    HaCambiado = true;
                }
            }
        }
        private string _codigoSolicitud;
        public string CodigoSolicitud
        {
            get { return _codigoSolicitud; }
            set
            {
                if (_codigoSolicitud != value)
                {
                    _codigoSolicitud = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Validar is never set inside this class. Its setter is internal, so only code in the same
        /// assembly can change it, and until then it stays false.
        /// </summary>
        private bool _validar;
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }
        /// <summary>
        /// Initialized to true, so a freshly built object counts as modified, whether it is empty
        /// or filled by the full constructor. Constructors write fields directly and do not reset
        /// the flag. Once code in this assembly clears it, the next differing assignment through
        /// any setter turns it on again.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// Despite its name this is an ordinary void method, not a constructor. Called on an
        /// existing object, it resets all 22 fields to empty strings by writing the fields
        /// directly, so HaCambiado and Validar are left as they were.
        /// </summary>
        public void Clase()
        {
            _idConsecionario = string.Empty;
            _admanNumber = string.Empty;
            _tomofojas = string.Empty;
            _objetoSolicitud = string.Empty;
            _tipoUso = string.Empty;
            _ruc = string.Empty;
            _actividadEmpresa = string.Empty;
            _nombreEmpresa = string.Empty;
            _provinciaEmpresa = string.Empty;
            _ciudadEmpresa = string.Empty;
            _direccionEmpresa = string.Empty;
            _telefonoEmpresa = string.Empty;
            _mailEmpresa = string.Empty;
            _cedulaRepresentanteLegal = string.Empty;
            _nombresRepresentanteLegal = string.Empty;
            _apellidoPaternoRepresentanteLegal = string.Empty;
            _apellidoMaternoRepresentanteLegal = string.Empty;
            _cargoRepresentante = string.Empty;
            _mailRepresentante = string.Empty;
            _numeroTramite = string.Empty;
            _fechaTramite = string.Empty;
            _codigoSolicitud = string.Empty;
        }
        /// <summary>
        /// Fills every field with an empty string so all properties are non-null after
        /// construction. A later first assignment of "" therefore leaves HaCambiado unchanged,
        /// while any other value raises it.
        /// </summary>
        public Clase_1B()
        {
            _idConsecionario = String.Empty;
            _admanNumber = String.Empty;
            _tomofojas = String.Empty;
            _objetoSolicitud = String.Empty;
            _tipoUso = String.Empty;
            _ruc = String.Empty;
            _actividadEmpresa = String.Empty;
            _nombreEmpresa = String.Empty;
            _provinciaEmpresa = String.Empty;
            _ciudadEmpresa = String.Empty;
            _direccionEmpresa = String.Empty;
            _telefonoEmpresa = String.Empty;
            _mailEmpresa = String.Empty;
            _cedulaRepresentanteLegal = String.Empty;
            _nombresRepresentanteLegal = String.Empty;
            _apellidoPaternoRepresentanteLegal = String.Empty;
            _apellidoMaternoRepresentanteLegal = String.Empty;
            _cargoRepresentante = String.Empty;
            _mailRepresentante = String.Empty;
            _numeroTramite = String.Empty;
            _fechaTramite = String.Empty;
            _codigoSolicitud = String.Empty;
        }
        /// <summary>
        /// Copies the 22 arguments into the fields in parameter order with no validation; null
        /// arguments are stored as null. Every parameter is a string, so arguments in the wrong
        /// position still compile: swapping nombreEmpresa and ruc stores each in the other's field.
        /// The new object reports HaCambiado as true because the flag starts that way.
        /// </summary>
        public Clase_1B(string idConsecionario, string admanNumber, string tomofojas, string objetoSolicitud,
            string tipoUso, string ruc, string actividadEmpresa, string nombreEmpresa,
            string provinciaEmpresa, string ciudadEmpresa, string direccionEmpresa, string telefonoEmpresa,
            string mailEmpresa, string cedulaRepresentanteLegal, string nombresRepresentanteLegal,
            string apellidoPaternoRepresentanteLegal, string apellidoMaternoRepresentanteLegal,
            string cargoRepresentante, string mailRepresentante, string numeroTramite, string fechaTramite,
            string codigoSolicitud)
        {
            _idConsecionario = idConsecionario;
            _admanNumber = admanNumber;
            _tomofojas = tomofojas;
            _objetoSolicitud = objetoSolicitud;
            _tipoUso = tipoUso;
            _ruc = ruc;
            _actividadEmpresa = actividadEmpresa;
            _nombreEmpresa = nombreEmpresa;
            _provinciaEmpresa = provinciaEmpresa;
            _ciudadEmpresa = ciudadEmpresa;
            _direccionEmpresa = direccionEmpresa;
            _telefonoEmpresa = telefonoEmpresa;
            _mailEmpresa = mailEmpresa;
            _cedulaRepresentanteLegal = cedulaRepresentanteLegal;
            _nombresRepresentanteLegal = nombresRepresentanteLegal;
            _apellidoPaternoRepresentanteLegal = apellidoPaternoRepresentanteLegal;
            _apellidoMaternoRepresentanteLegal = apellidoMaternoRepresentanteLegal;
            _cargoRepresentante = cargoRepresentante;
            _mailRepresentante = mailRepresentante;
            _numeroTramite = numeroTramite;
            _fechaTramite = fechaTramite;
            _codigoSolicitud = codigoSolicitud;
        }
    }
}
