/*
 * Carries one 9B record as twenty-one string values, covering ids and structure through equipment,
 * antenna, frequency, power and distance, each behind a setter that marks HaCambiado only on a
 * real change. Unlike the other record types shown, its parameterless constructor sets every
 * string to empty instead of leaving nulls, and there is no Clase reset. The full constructor
 * writes fields directly, so both constructors produce an object flagged as changed.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Ids9B
    {

        private string _ad_id;
        public string Ad_id
        {
            get { return _ad_id; }
            set
            {
                // The comparison is an ordinal string comparison, so reassigning an equal value
                // leaves the flag alone. A flag cleared by the assembly stays cleared until some
                // field truly changes.
                if (_ad_id != value)
                {
                    _ad_id = value;


                    // Inside the class, writes to HaCambiado go through its internal setter, and
                    // nothing in this class sets it to false.
                    HaCambiado = true;
                }
            }
        }
        private string _estructura;
        public string Estructura
        {
            get { return _estructura; }
            set
            {
                if (_estructura != value)
                {
                    _estructura = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Declared here but used by Tcs_id below. Sid_id works on _sid_id, which is declared after
        /// it, so field placement does not pair fields with properties by position.
        /// </summary>
        private string _tcs_id;
        public string Sid_id
        {
            get { return _sid_id; }
            set
            {
                if (_sid_id != value)
                {
                    _sid_id = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Backs Sid_id above, while Tcs_id reads and writes _tcs_id. Both constructors also assign
        /// each field by name, so the two values stay distinct.
        /// </summary>
        private string _sid_id;
        public string Tcs_id
        {
            get { return _tcs_id; }
            set
            {
                if (_tcs_id != value)
                {
                    _tcs_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _eqp_id;
        public string Eqp_id
        {
            get { return _eqp_id; }
            set
            {
                if (_eqp_id != value)
                {
                    _eqp_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _equipo;
        public string Equipo
        {
            get { return _equipo; }
            set
            {
                if (_equipo != value)
                {
                    _equipo = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// Eq_id and Eqp_id are separate fields with separate setters, so setting one never alters
        /// the other.
        /// </summary>
        private string _eq_id;
        public string Eq_id
        {
            get { return _eq_id; }
            set
            {
                if (_eq_id != value)
                {
                    _eq_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _efl_id;
        public string Efl_id
        {
            get { return _efl_id; }
            set
            {
                if (_efl_id != value)
                {
                    _efl_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _etx_id;
        public string Etx_id
        {
            get { return _etx_id; }
            set
            {
                if (_etx_id != value)
                {
                    _etx_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _erx_id;
        public string Erx_id
        {
            get { return _erx_id; }
            set
            {
                if (_erx_id != value)
                {
                    _erx_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _equip_type;
        public string Equip_type
        {
            get { return _equip_type; }
            set
            {
                if (_equip_type != value)
                {
                    _equip_type = value;
                    HaCambiado = true;
                }
            }
        }
        private string _leq_num;
        public string Leq_num
        {
            get { return _leq_num; }
            set
            {
                if (_leq_num != value)
                {
                    _leq_num = value;
                    HaCambiado = true;
                }
            }
        }

        private string _eac_id;
        public string Eac_id
        {
            get { return _eac_id; }
            set
            {
                if (_eac_id != value)
                {
                    _eac_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _ean_id;
        public string Ean_id
        {
            get { return _ean_id; }
            set
            {
                if (_ean_id != value)
                {
                    _ean_id = value;
                    HaCambiado = true;
                }
            }
        }
        private string _antena;
        public string Antena
        {
            get { return _antena; }
            set
            {
                if (_antena != value)
                {
                    _antena = value;

                    HaCambiado = true;
                }
            }

        }

        private string _lef_num;
        public string Lef_num
        {
            get { return _lef_num; }
            set
            {
                if (_lef_num != value)
                {
                    _lef_num = value;

                    HaCambiado = true;
                }
            }

        }

        /// <summary>
        /// Frequency is kept as text, so any numeric use needs parsing by the caller. "10"
        /// replacing "10.0" counts as a change because the strings differ.
        /// </summary>
        private string _freq;
        public string Freq
        {
            get { return _freq; }
            set
            {
                if (_freq != value)
                {
                    _freq = value;
                    HaCambiado = true;
                }
            }

        }

        private string _efl_efl_id;
        public string Efl_efl_id
        {
            get { return _efl_efl_id; }
            set
            {
                if (_efl_efl_id != value)
                {
                    _efl_efl_id = value;
                    HaCambiado = true;
                }
            }

        }

        private string _efl_efl_rx_id;
        public string Efl_efl_rx_id
        {
            get { return _efl_efl_rx_id; }
            set
            {
                if (_efl_efl_rx_id != value)
                {
                    _efl_efl_rx_id = value;
                    HaCambiado = true;
                }
            }

        }

        /// <summary>
        /// Power is also a string, so equal magnitudes written differently, such as "5" and "05",
        /// mark the object as changed.
        /// </summary>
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

        /// <summary>
        /// Distancia here is its own string and is not derived from any other value held by this
        /// type.
        /// </summary>
        private string _distancia;

        public string Distancia
        {
            get { return _distancia; }
            set
            {
                if (_distancia != value)
                {
                    _distancia = value;
                    HaCambiado = true;
                }
            }

        }

        /// <summary>
        /// Runs before either constructor body, so new objects start flagged. The internal setter
        /// limits clearing to code in this assembly.
        /// </summary>
        private bool _haCambiado = true;

        // indica si el objeto ha sido modificado despues de su recuepración de la base de datos
        // Como el valor predeterminado es true, todos los nuevos deberían pasar a la base
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// With empty strings rather than nulls, a later setter call with string.Empty is not a
        /// change, while a call with null is.
        /// </summary>
        public Ids9B()
        {

            // Assigned to fields, not properties, so HaCambiado keeps its initial true.
            _ad_id = string.Empty;
            _estructura = string.Empty;
            _tcs_id = string.Empty;
            _sid_id = string.Empty;
            _eqp_id = string.Empty;
            _eq_id = string.Empty;
            _equipo = string.Empty;
            _efl_id = string.Empty;
            _etx_id = string.Empty;
            _erx_id = string.Empty;
            _equip_type = string.Empty;
            _leq_num = string.Empty;
            _eac_id = string.Empty;
            _ean_id = string.Empty;
            _antena = string.Empty;
            _lef_num = string.Empty;
            _freq = string.Empty;
            _efl_efl_id = string.Empty;
            _efl_efl_rx_id = string.Empty;
            _potencia = string.Empty;
            _distancia = string.Empty;

        }

        /// <summary>
        /// Takes all twenty-one values by position. sid_id comes before tcs_id here, the reverse of
        /// the field declarations, and distancia is last. Null arguments are stored as given.
        /// </summary>
        public Ids9B(string ad_id, string estructura,string sid_id, string tcs_id, string eqp_id,   string equipo,string eq_id, string efl_id,  string etx_id, string erx_id, string equip_type,  string leq_num,string eac_id,
                            string ean_id,  string antena, string lef_num,string freq, string efl_efl_id,    string efl_efl_rx_id, string potencia,string distancia)
        {
            // Each parameter is written to the field of the matching name, bypassing the setters,
            // so no comparison runs and the flag stays true.
            _ad_id=ad_id;
            _estructura = estructura;
            _sid_id = sid_id;
            _tcs_id = tcs_id;
            _eqp_id = eqp_id;
            _equipo = equipo;
            _eq_id = eq_id;
            _efl_id = efl_id;
            _etx_id = etx_id;
            _erx_id = erx_id;
            _equip_type = equip_type;
            _leq_num = leq_num;
            _eac_id = eac_id;
            _ean_id = ean_id;
            _antena = antena;
            _lef_num = lef_num;
            _freq = freq;
            _efl_efl_id = efl_efl_id;
            _efl_efl_rx_id = efl_efl_rx_id;
            _potencia = potencia;
            _distancia = distancia;
           
        }
    }
}
