/*
 * Holds a set of text values about a request, a company and its legal representative, and tracks
 * whether any of them has been edited. Every string field is read and written through a property
 * whose setter stores the new value and raises one shared change flag only when the value actually
 * differs. The flag starts out true under both constructors, and nothing in this class clears it.
 * Code in the same assembly resets it through the internal setter of HaCambiado. Validar is a
 * second internal-set flag that this class never writes.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// Marked serializable, so runtime serializers that copy fields persist every private field
    /// here, including _haCambiado and _validar, not only the public properties.
    /// </summary>
    [Serializable]
    public class Clase_1A
    {
        #region Campos
        /// <summary>
        /// All record data is kept as strings, including the date in _fechaTramite. No parsing or
        /// format checking happens anywhere in this class, so any text is accepted, including null
        /// passed to the full constructor or a setter.
        /// </summary>
        private string _idConsecionario;
        private string _admanNumber;
        private string _tomofojas;
        private string _objetoSolicitud;
        private string _tipoUsoFreq;
        private string _tipoSistema;
        private string _tipoServicio;
        private string _ruc;
        private string _nombreEmpresa;
        private string _actividadEmpresa;
        private string _provinciaEmpresa;
        private string _ciudadEmpresa;
        private string _direccionEmpresa;
        private string _telefonoEmpresa;
        private string _mailEmpresa;
        private string _cedulaRepresentanteLegal;
        private string _nombresRepresentanteLegal;
        private string _apellidoPaternoRepresentanteLegal;
        private string _apellidoMaternoRepresentanteLegal;
        private string _cargoRepresentante;
        private string _mailRepresentante;
        private string _numeroTramite;
        private string _fechaTramite;
        private string _codigoSolicitud;
        /// <summary>
        /// Has no initializer and is not set by either constructor, so it is false until code in
        /// the same assembly assigns it through the Validar property.
        /// </summary>
        private Boolean _validar;
        /// <summary>
        /// Starts true, so a freshly built object counts as changed before any setter runs. Setters
        /// only ever set it to true, so it returns to false only through the internal HaCambiado
        /// setter.
        /// </summary>
        private bool _haCambiado = true;
        #endregion

        #region Constructores
        /// <summary>
        /// Gives every string field String.Empty instead of null, so the getters return empty text
        /// on a new object. The change flag keeps its initial true.
        /// </summary>
        public Clase_1A()
        {
            _idConsecionario = String.Empty;
            _admanNumber = String.Empty;
            _tomofojas = String.Empty;
            _objetoSolicitud = String.Empty;
            _tipoUsoFreq = String.Empty;
            _tipoSistema = String.Empty;
            _tipoServicio = String.Empty;
            _ruc = String.Empty;
            _nombreEmpresa = String.Empty;
            _actividadEmpresa = String.Empty;
            _provinciaEmpresa = String.Empty;
            _ciudadEmpresa = String.Empty;
            _direccionEmpresa = String.Empty;
            _telefonoEmpresa = String.Empty;
            _mailEmpresa = String.Empty;
            _cedulaRepresentanteLegal = String.Empty;
            _nombresRepresentanteLegal =String.Empty;
            _apellidoMaternoRepresentanteLegal = String.Empty;
            _apellidoPaternoRepresentanteLegal = String.Empty;
            _cargoRepresentante = String.Empty;
            _mailRepresentante = String.Empty;
            _numeroTramite = String.Empty;
            _fechaTramite = String.Empty;
            _codigoSolicitud = String.Empty;
        }
        /// <summary>
        /// Arguments are positional, and their order differs from the field declarations:
        /// actividadEmpresa comes before nombreEmpresa. A caller passing values in field order
        /// would therefore swap company name and activity. Values are stored as given, with no
        /// change check or null replacement, and the flag stays true.
        /// </summary>
        public Clase_1A(string idConsecionario, string admanNumber, string tomoFojas, string objetoSolicitud,
            string tipoUsoFreq, string tipoSistema, string tipoServicio, string ruc, string actividadEmpresa,string nombreEmpresa,
            string provinciaEmpresa, string ciudadEmpresa,string direccionEmpresa,string telefonoEmpresa,string mailEmpresa,
            string cedulaRepresentanteLegal,string nombresRepresentanteLegal,string apellidoPaternoRepresentanteLegal,
            string apellidoMaternoRepresentanteLegal ,string cargoRepresentante,string mailRepresentante,
            string numeroTramite,string fechaTramite,string codigoSolicitud)
        {
            _idConsecionario=idConsecionario;
            _admanNumber = admanNumber;
            _tomofojas = tomoFojas;
            _objetoSolicitud = objetoSolicitud;
            _tipoUsoFreq = tipoUsoFreq;
            _tipoSistema = tipoSistema;
            _tipoServicio = tipoServicio;
            _ruc = ruc;
            _nombreEmpresa = nombreEmpresa;
            _actividadEmpresa = actividadEmpresa;
            _provinciaEmpresa = provinciaEmpresa;
            _ciudadEmpresa = ciudadEmpresa;
            _direccionEmpresa = direccionEmpresa;
            _telefonoEmpresa = telefonoEmpresa;
            _mailEmpresa = mailEmpresa;
            _cedulaRepresentanteLegal = cedulaRepresentanteLegal;
            _nombresRepresentanteLegal = nombresRepresentanteLegal;
            _apellidoMaternoRepresentanteLegal = apellidoMaternoRepresentanteLegal;
            _apellidoPaternoRepresentanteLegal = apellidoPaternoRepresentanteLegal;
            _cargoRepresentante = cargoRepresentante;
            _mailRepresentante = mailRepresentante;
            _numeroTramite = numeroTramite;
            _fechaTramite = fechaTramite;
            _codigoSolicitud = codigoSolicitud;
        }
        #endregion

        #region Setters Y Getters
        public string IdConsecionario
        {
            get
            {
                return _idConsecionario;
            }

            set
            {
                // String != compares by value, ordinally and case-sensitively. Assigning the same
                // text leaves the flag untouched, while "abc" to "ABC" counts as a change, and so
                // does null to String.Empty. Every property setter below follows this same
                // pattern.
                if (_idConsecionario!=value)
                {
                    _idConsecionario = value;
                    _haCambiado = true;
                }
            }
        }

        public string AdManNumber
        {
            get
            {
                return _admanNumber;
            }

            set
            {
                if (_admanNumber!=value)
                {
                    _admanNumber = value;
                    _haCambiado = true;
                }
            }
        }

        public string ObjetoSolicitud
        {
            get
            {
                return _objetoSolicitud;
            }

            set
            {
                if (_objetoSolicitud!=value)
                {
                    _objetoSolicitud = value;
                    _haCambiado = true;
                }
            }
        }

        public string TomoFojas
        {
            get
            {
                return _tomofojas;
            }

            set
            {
                if (_tomofojas != value)
                {
                    _tomofojas = value;
                    _haCambiado = true;
                }
            }
        }

        public string TipoUsoFreq
        {
            get
            {
                return _tipoUsoFreq;
            }

            set
            {
                if (_tipoUsoFreq!=value)
                {
                    _tipoUsoFreq = value;
                    _haCambiado = true;
                }
            }
        }

        public string TipoSistema
        {
            get
            {
                return _tipoSistema;
            }

            set
            {
                if (_tipoSistema!=value)
                {
                    _tipoSistema = value;
                    _haCambiado = true;
                }
            }
        }

        public string TipoServicio
        {
            get
            {
                return _tipoServicio;
            }

            set
            {
                if (_tipoServicio!=value)
                {
                    _tipoServicio = value;
                    _haCambiado = true;
                }
            }
        }

        /// <summary>
        /// This setter and those down to CorreoEmpresa raise the flag through the HaCambiado
        /// property rather than the field. Since that setter only assigns, the result is the same.
        /// </summary>
        public String Ruc
{
            get
            {
                return this._ruc;
            }
        
            set
            {
            if (this._ruc != value) {
                this._ruc = value;
                this.HaCambiado = true;
            }
        }
        }

        public String ActividadEmpresa
        {
            get
            {
                return this._actividadEmpresa;
            }
        
            set
            {
            if (this._actividadEmpresa != value) {
                this._actividadEmpresa = value;
                this.HaCambiado = true;
            }
        }
        }

        public String NombreEmpresa
        {
            get
            {
                return this._nombreEmpresa;
            }
        
            set
            {
            if (this._nombreEmpresa != value) {
                this._nombreEmpresa = value;
                this.HaCambiado = true;
            }
        }
        }

        public String ProvinciaEmpresa
        {
            get
            {
                return this._provinciaEmpresa;
            }
        
            set
            {
            if (this._provinciaEmpresa != value) {
                this._provinciaEmpresa = value;
                this.HaCambiado = true;
            }
        }
        }

        public String CiudadEmpresa
        {
            get
            {
                return this._ciudadEmpresa;
            }
        
            set
            {
            if (this._ciudadEmpresa != value) {
                this._ciudadEmpresa = value;
                this.HaCambiado = true;
            }
        }
        }

        public String DireccionEmpresa
        {
            get
            {
                return this._direccionEmpresa;
            }
        
            set
            {
            if (this._direccionEmpresa != value) {
                this._direccionEmpresa = value;
                this.HaCambiado = true;
            }
        }
        }

        public String TelefonoEmpresa
        {
            get
            {
                return this._telefonoEmpresa;
            }
        
            set
            {
            if (this._telefonoEmpresa != value) {
                this._telefonoEmpresa = value;
                this.HaCambiado = true;
            }
        }
        }

        /// <summary>
        /// The public name differs from its backing field: CorreoEmpresa reads and writes
        /// _mailEmpresa, which the full constructor fills from the mailEmpresa argument.
        /// </summary>
        public String CorreoEmpresa
        {
            get
            {
                return this._mailEmpresa;
            }
        
            set
            {
            if (this._mailEmpresa != value) {
                this._mailEmpresa = value;
                this.HaCambiado = true;
            }
            }
        }

        /// <summary>
        /// From here on, setters assign _haCambiado directly instead of going through HaCambiado.
        /// Both write true to the same field.
        /// </summary>
        public String CedulaRepresentanteLegal
{
            get
            {
                return this._cedulaRepresentanteLegal;
            }
        
            set
            {
            if (this._cedulaRepresentanteLegal != value) {
                this._cedulaRepresentanteLegal = value;
                this._haCambiado = true;
            }
        }
        }

        public String NombresRepresentanteLegal
        {
            get
            {
                return this._nombresRepresentanteLegal;
            }
        
            set
            {
            if (this._nombresRepresentanteLegal != value) {
                this._nombresRepresentanteLegal = value;
                this._haCambiado = true;
            }
        }
        }

        public String ApellidoPaternoRepresentanteLegal
        {
            get
            {
                return this._apellidoPaternoRepresentanteLegal;
            }
        
            set
            {
            if (this._apellidoPaternoRepresentanteLegal != value) {
                this._apellidoPaternoRepresentanteLegal = value;
                this._haCambiado = true;
            }
        }
        }

        public String ApellidoMaternoRepresentanteLegal
        {
            get
            {
                return this._apellidoMaternoRepresentanteLegal;
            }
        
            set
            {
            if (this._apellidoMaternoRepresentanteLegal != value) {
                this._apellidoMaternoRepresentanteLegal = value;
                this._haCambiado = true;
            }
        }
        }

        public String CargoRepresentante
        {
            get
            {
                return this._cargoRepresentante;
            }
        
            set
            {
            if (this._cargoRepresentante != value) {
                this._cargoRepresentante = value;
                this._haCambiado = true;
            }
        }
        }

        public String MailRepresentante
        {
            get
            {
                return this._mailRepresentante;
            }
        
            set
            {
            if (this._mailRepresentante != value) {
                this._mailRepresentante = value;
                this._haCambiado = true;
            }
        }
        }

        public String NumeroTramite
        {
            get
            {
                return this._numeroTramite;
            }
        
            set
            {
            if (this._numeroTramite != value) {
                this._numeroTramite = value;
                this._haCambiado = true;
            }
        }
        }

        /// <summary>
        /// Stored as plain text, not as a DateTime. The setter compares strings, so two spellings
        /// of the same date count as a change.
        /// </summary>
        public String FechaTramite
        {
            get
            {
                return this._fechaTramite;
            }
        
            set
            {
            if (this._fechaTramite != value) {
                this._fechaTramite = value;
                this._haCambiado = true;
            }
        }
        }

        public String CodigoSolicitud
        {
            get
            {
                return this._codigoSolicitud;
            }
        
            set
            {
            if (this._codigoSolicitud != value) {
                this._codigoSolicitud = value;
                this._haCambiado = true;
            }
        }
        }


        /// <summary>
        /// Reports whether any setter has stored a different value since the flag was last cleared.
        /// For example, a new object reads true; assembly code clears it to false; setting
        /// TelefonoEmpresa to the same text leaves it false; setting new text makes it true.
        /// </summary>
        public bool HaCambiado
        {
            get
            {
                return _haCambiado;
            }

            // Internal, so only code in this assembly can reset or force the flag. XmlSerializer
            // writes only properties with public getters and setters, so in an XML copy this flag
            // and Validar would be left out.
            internal set
            {
                _haCambiado = value;
            }
        }

        /// <summary>
        /// Read-only outside the assembly and never assigned within this class, so its value comes
        /// entirely from other internal code. It defaults to false.
        /// </summary>
        public bool Validar
        {
            get
            {
                return _validar;
            }

            internal set
            {
                _validar = value;
            }
        }
        #endregion
    }
}
