/*
 * Holds one record of 19 text fields, all stored as strings, together with a change flag. Every
 * property setter compares the incoming value with the stored one and, only when they differ,
 * stores it and raises HaCambiado; no setter ever lowers it. The flag starts true on every new
 * instance, so a fresh record reads as changed until code in the same assembly clears it through
 * the internal setter. Fields are filled by the 19-argument constructor or by the setters one at a
 * time, and Clase blanks them.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable]    //Hace que se pueda serializar y por tanto que se pueda guardar como un archivo txt, xml, etc
    public class IdsMT
    {
        /// <summary>
        /// Every field is a string, Freq and the id-like fields included; nothing here parses or
        /// validates them, so any text, null included, is kept exactly as given.
        /// </summary>
        private string _ad_id;
        private string _estructura;
        private string _tcs_id;
        private string _sid_id;
        private string _eqp_id;
        private string _eqp_idos;
        private string _equipo;
        private string _eq_id;
        private string _eqe_id;
        private string _efl_id;
        private string _etx_id;
        private string _erx_id;
        private string _equip_type;
        private string _eac_id;
        private string _ean_id;
        private string _antena;
        private string _freq;
        private string _leq_num;
        private string _tipoEst;


        /// <summary>
        /// This is an ordinary void method, not a constructor, so new IdsMT() does not run it.
        /// Calling it sets all 19 string fields to string.Empty and leaves _haCambiado as it was.
        /// It writes the fields directly rather than through the setters, so blanking a record does
        /// not raise the flag.
        /// </summary>
        public void Clase()
        {
            _ad_id = string.Empty;
            _estructura = string.Empty;
            _tcs_id = string.Empty;
            _sid_id = string.Empty;
            _eqp_id = string.Empty;
            _eqp_idos = string.Empty;
            _eq_id = string.Empty;
            _eqe_id = string.Empty;
            _equipo = string.Empty;
            _efl_id = string.Empty;
            _etx_id = string.Empty;
            _erx_id = string.Empty;
            _equip_type = string.Empty;
            _eac_id = string.Empty;
            _ean_id = string.Empty;
            _antena = string.Empty;
            _freq = string.Empty;
            _leq_num = string.Empty;
            _tipoEst = string.Empty;

         
        }

        /// <summary>
        /// Initialised to true, so every instance starts marked as changed whichever constructor
        /// built it; it becomes false only through the internal HaCambiado setter.
        /// </summary>
        private Boolean _haCambiado=true;

        /// <summary>
        /// Leaves every string field at the language default of null, unlike the parameterless
        /// constructor of IdsPuntoPunto, which sets empty strings. The setters treat null and "" as
        /// different, so later assigning "" to a field of a record built here raises HaCambiado.
        /// </summary>
        public IdsMT()
        {
        }

        /// <summary>
        /// The parameter order differs from the field order, because sid_id comes before tcs_id, so
        /// positional calls must follow this list exactly; passing the two ids in field order would
        /// store each in the other's field. Values are written straight to the fields, bypassing
        /// the setters, so the flag keeps its initial true.
        /// </summary>
        public IdsMT(string ad_id, string estructura, string sid_id, string tcs_id, string  eqp_id, string eqp_idos,string equipo, string eq_id, string eqe_id, string efl_id, 
            string etx_id, string erx_id, string equip_type, string eac_id, string ean_id, string antena, string freq, string leq_num, string tipoEst)
        {
            _ad_id=ad_id;
            _estructura=estructura;
            _sid_id=sid_id;
            _tcs_id=tcs_id;
            _eqp_id=eqp_id;
            _eqp_idos=eqp_idos;
            _equipo=equipo;
            _eq_id = eq_id;
            _eqe_id = eqe_id;
            _efl_id=efl_id;
            _etx_id=etx_id;
            _erx_id=erx_id;
            _equip_type=equip_type;
            _eac_id=eac_id;
            _ean_id=ean_id;
            _antena=antena;
            _freq=freq;
            _leq_num=leq_num;
            _tipoEst = tipoEst;
        }

        #region Accesor ligado en el XAML datos estructura fija
        public String Ad_id
        {
            get { return this._ad_id; }
            // Every setter below follows this pattern. String != compares by value and ordinally,
            // so assigning equal text leaves the flag untouched: with Ad_id holding "A1", setting
            // "A1" does nothing, while setting "a1" stores it and raises HaCambiado.
            set { if (_ad_id != value) {
                _ad_id = value; HaCambiado= true; }}
        }

        public String Estructura
        {
            get { return this._estructura; }
            set { if (_estructura != value) {
                _estructura = value; HaCambiado = true;}
            }
        }

        public String Sid_id
        {
            get { return this._sid_id; }
            set { if (_sid_id != value) {
                _sid_id = value; HaCambiado = true;}
            }
        }

        public String Tcs_id
        {
            get { return this._tcs_id; }
            set
            {
                if (_tcs_id != value)
                {
                    _tcs_id = value; HaCambiado = true;
                }
            }
        }

        public String Eqp_id
        {
            get { return this._eqp_id; }
            set
            {
                if (_eqp_id != value)
                {
                    _eqp_id = value; HaCambiado = true;
                }
            }
        }

        public String Eqp_idos
        {
            get { return this._eqp_idos; }
            set
            {
                if (_eqp_idos != value)
                {
                    _eqp_idos = value; HaCambiado = true;
                }
            }
        }

        
        public String Equipo
        {
            get { return this._equipo; }
            set
            {
                if (_equipo != value)
                {
                    _equipo = value; HaCambiado = true;
                }
            }
        }

        public String Eq_id
        {
            get { return this._eq_id; }
            set
            {
                if (_eq_id != value)
                {
                    _eq_id = value; HaCambiado = true;
                }
            }
        }

        public String Eqe_id
        {
            get { return this._eqe_id; }
            set
            {
                if (_eqe_id != value)
                {
                    _eqe_id = value; HaCambiado = true;
                }
            }
        }

        public String Efl_id
        {
            get { return this._efl_id; }
            set
            {
                if (_efl_id != value)
                {
                    _efl_id = value; HaCambiado = true;
                }
            }
        }

        public String Etx_id
        {
            get { return this._etx_id; }
            set
            {
                if (_etx_id != value)
                {
                    _etx_id = value; HaCambiado = true;
                }
            }
        }

        public String Erx_id
        {
            get { return this._erx_id; }
            set
            {
                if (_erx_id != value)
                {
                    _erx_id = value; HaCambiado = true;
                }
            }
        }

        public String Equip_type
        {
            get { return this._equip_type; }
            set
            {
                if (_equip_type != value)
                {
                    _equip_type = value; HaCambiado = true;
                }
            }
        }

        public String Eac_id
        {
            get { return this._eac_id; }
            set
            {
                if (_eac_id != value)
                {
                    _eac_id = value; HaCambiado = true;
                }
            }
        }

        public String Ean_id
        {
            get { return this._ean_id; }
            set
            {
                if (_ean_id != value)
                {
                    _ean_id = value; HaCambiado = true;
                }
            }
        }

        public String Antena
        {
            get { return this._antena; }
            set
            {
                if (_antena != value)
                {
                    _antena = value; HaCambiado = true;
                }
            }
        }

        public String Freq
        {
            get { return this._freq; }
            set
            {
                if (_freq != value)
                {
                    _freq = value; HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Spelled Leq_Num here, while IdsPuntoPunto exposes its field as Leq_num; bindings or code
        /// that use both classes must match each spelling.
        /// </summary>
        public String Leq_Num
        {
            get { return this._leq_num; }
            set
            {
                if (_leq_num != value)
                {
                    _leq_num = value; HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Exposed as Tipo_Estacion over the field _tipoEst, a field that IdsPuntoPunto does not
        /// have.
        /// </summary>
        public String Tipo_Estacion
        {
            get { return this._tipoEst; }
            set
            {
                if (_tipoEst != value)
                {
                    _tipoEst = value; HaCambiado = true;
                }
            }
        }
#endregion

        /// <summary>
        /// Anyone can read whether a property changed since the flag was last cleared, but only
        /// code in this assembly can set or clear it.
        /// </summary>
        public Boolean HaCambiado
        {
            get
            {
                return _haCambiado;
            }
            internal set
            {
                _haCambiado = value;
            }
        }
    }
}
