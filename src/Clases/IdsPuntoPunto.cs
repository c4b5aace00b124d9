/*
 * Holds one record of 21 string fields and a change flag, with the same setter rule as IdsMT: a
 * property stores a new value and raises HaCambiado only when it differs from the current one, and
 * no setter ever lowers it. Compared with IdsMT it drops Eqp_idos, Eqe_id and Tipo_Estacion and
 * adds Lef_num, Efl_efl_id, Efl_efl_rx_id, Potencia and Distancia. Both constructors leave the
 * flag at its initial true, so every new record starts as changed.
 */
using System;

namespace App_Escritorio.Clases
{
    /// <summary>
    /// The attribute covers the private fields, _haCambiado included, since none of them is marked
    /// NonSerialized.
    /// </summary>
    [Serializable]
    public class IdsPuntoPunto
    {
        /// <summary>
        /// Potencia, Distancia and Freq are kept as text like every other field, so their units and
        /// number format are whatever the caller puts in.
        /// </summary>
        private String _ad_id;
        private String _estructura;
        private String _tcs_id;
        private String _sid_id;
        private String _eqp_id;
        private String _equipo;
        private String _eq_id;
        private String _efl_id;
        private String _etx_id;
        private String _erx_id;
        private String _equip_type;
        private String _leq_num;
        private String _eac_id;
        private String _ean_id;
        private String _antena;
        private String _lef_num;
        private String _freq;
        private String _efl_efl_id;
        private String _efl_efl_rx_id;
        private String _potencia;
        private String _distancia;
        /// <summary>
        /// Starts true for every instance and goes back to false only through the internal setter
        /// of HaCambiado.
        /// </summary>
        private Boolean _haCambiado = true;


        /// <summary>
        /// Sets all 21 fields to string.Empty, so a record made this way holds no null until one is
        /// assigned. That differs from IdsMT, whose parameterless constructor leaves nulls.
        /// Assigning null later through a setter counts as a change, because null != "".
        /// </summary>
        public IdsPuntoPunto()
        {
            this._ad_id = string.Empty;
            this._estructura = string.Empty;
            this._tcs_id = string.Empty;
            this._sid_id = string.Empty;
            this._eqp_id = string.Empty;
            this._eq_id = string.Empty;
            this._equipo = string.Empty;
            this._efl_id = string.Empty;
            this._etx_id = string.Empty;
            this._erx_id = string.Empty;
            this._equip_type = string.Empty;
            this._leq_num = string.Empty;
            this._eac_id = string.Empty;
            this._ean_id = string.Empty;
            this._antena = string.Empty;
            this._lef_num = string.Empty;
            this._freq = string.Empty;
            this._efl_efl_id = string.Empty;
            this._efl_efl_rx_id = string.Empty;
            this._potencia = string.Empty;
            this._distancia = string.Empty;
        }

        /// <summary>
        /// Takes 21 values in a fixed positional order that departs from the field declarations at
        /// sid_id, which comes before tcs_id; passing the two ids in declaration order would swap
        /// them. Values go straight into the fields and bypass the setters, so nothing is compared,
        /// null arguments are kept as null, and HaCambiado stays true.
        /// </summary>
        public IdsPuntoPunto(string ad_id, string estructura, string sid_id, string tcs_id, string eqp_id, string equipo, string eq_id, string efl_id, string etx_id, string erx_id, string equip_type, string
             leq_num, string eac_id, string ean_id, string antena, string lef_num, string freq, string efl_efl_id, string efl_efl_rx_id, string potencia, string distancia)
        {
            this._ad_id = ad_id;
            this._estructura = estructura;
            this._sid_id = sid_id;
            this._tcs_id = tcs_id;
            this._eqp_id = eqp_id;
            this._equipo = equipo;
            this._eq_id = eq_id;
            this._efl_id = efl_id;
            this._etx_id = etx_id;
            this._erx_id = erx_id;
            this._equip_type = equip_type;
            this._leq_num = leq_num;
            this._eac_id = eac_id;
            this._ean_id = ean_id;
            this._antena = antena;
            this._lef_num = lef_num;
            this._freq = freq;
            this._efl_efl_id = efl_efl_id;
            this._efl_efl_rx_id = efl_efl_rx_id;
            this._potencia = potencia;
            this._distancia = distancia;

        }

        public String Ad_id
        {
            get { return this._ad_id; }
            set
            {
                // The comparison is by string value, so reassigning equal text leaves HaCambiado
                // as it is, and only a real difference raises it, including null against empty.
                // Every property in this class repeats this check.
                if (this._ad_id != value)
                {
                    _ad_id = value; HaCambiado = true;
                }
            }
        }

        public String Estructura
        {
            get { return this._estructura; }
            set
            {
                if (this._estructura != value)
                {
                    _estructura = value; HaCambiado = true;
                }
            }
        }

        public String Sid_id
        {
            get { return this._sid_id; }
            set
            {
                if (this._sid_id != value)
                {
                    _sid_id = value; HaCambiado = true;
                }
            }
        }

        public String Tcs_id
        {
            get { return this._tcs_id; }
            set
            {
                if (this._tcs_id != value)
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
                if (this._eqp_id != value)
                {
                    _eqp_id = value; HaCambiado = true;
                }
            }
        }

        public String Equipo
        {
            get { return this._equipo; }
            set
            {
                if (this._equipo != value)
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
                if (this._eq_id != value)
                {
                    _eq_id = value; HaCambiado = true;
                }
            }
        }

        public String Efl_id
        {
            get { return this._efl_id; }
            set
            {
                if (this._efl_id != value)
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
                if (this._etx_id != value)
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
                if (this._erx_id != value)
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
                if (this._equip_type != value)
                {
                    _equip_type = value; HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Spelled Leq_num here but Leq_Num in IdsMT.
        /// </summary>
        public String Leq_num
        {
            get { return this._leq_num; }
            set
            {
                if (this._leq_num != value)
                {
                    _leq_num = value; HaCambiado = true;
                }
            }
        }

        public String Eac_id
        {
            get { return this._eac_id; }
            set
            {
                if (this._eac_id != value)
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
                if (this._ean_id != value)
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
                if (this._antena != value)
                {
                    _antena = value; HaCambiado = true;
                }
            }
        }

        public String Lef_num
        {
            get { return this._lef_num; }
            set
            {
                if (this._lef_num != value)
                {
                    _lef_num = value; HaCambiado = true;
                }
            }
        }

        public String Freq
        {
            get { return this._freq; }
            set
            {
                if (this._freq != value)
                {
                    _freq = value; HaCambiado = true;
                }
            }
        }

        public String Efl_efl_id
        {
            get { return this._efl_efl_id; }
            set
            {
                if (this._efl_efl_id != value)
                {
                    _efl_efl_id = value; HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Efl_efl_id and Efl_efl_rx_id are independent fields, and setting one never touches the
        /// other.
        /// </summary>
        public String Efl_efl_rx_id
        {
            get { return this._efl_efl_rx_id; }
            set
            {
                if (this._efl_efl_rx_id != value)
                {
                    _efl_efl_rx_id = value; HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Stored as text, so "10" and "10.0" are different values here, and switching between them
        /// raises HaCambiado.
        /// </summary>
        public String Potencia
        {
            get { return this._potencia; }
            set
            {
                if (this._potencia != value)
                {
                    _potencia = value; HaCambiado = true;
                }
            }
        }

        public String Distancia
        {
            get { return this._distancia; }
            set
            {
                if (this._distancia != value)
                {
                    _distancia = value; HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Readable by anyone and writable only inside the assembly, so clearing the flag once a
        /// record has been handled has to happen there; no member of this class clears it.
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
