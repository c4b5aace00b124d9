/*
 * Holds one fixed station for the 5A data as eleven string fields, each behind a property whose
 * setter updates the field and raises HaCambiado only when the new value differs. HaCambiado
 * begins true and can be cleared only from inside the assembly. Construction and the Clase reset
 * write the fields directly, so they leave the flag as it is. Being serializable, instances carry
 * their private state, the flag included.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Fijas_5A
    {
        private string _indicativoFija;
        public string IndicativoFija
        {
            get { return _indicativoFija; }
            set
            {
                // The comparison is ordinal by value: an equal string from another source does not
                // mark the object, while a change only in case or in trailing spaces does.
                if (_indicativoFija != value)
                {
                    _indicativoFija = value;



                    HaCambiado = true;
                }
            }
        }



        private string _acFija;
        public string AcFija
        {
            get { return _acFija; }
            set
            {
                if (_acFija != value)
                {
                    _acFija = value;


                    HaCambiado = true;
                }
            }
        }
        private string _estructuraAsociadaFija;
        public string EstructuraAsociadaFija
        {
            get { return _estructuraAsociadaFija; }
            set
            {
                if (_estructuraAsociadaFija != value)
                {
                    _estructuraAsociadaFija = value;



                    HaCambiado = true;
                }
            }
        }
        private string _ad_id;
        public string Ad_id
        {
            get { return _ad_id; }
            set
            {
                if (_ad_id != value)
                {
                    _ad_id = value;


                    HaCambiado = true;
                }
            }
        }


        private string _sid_id;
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
        private string _tcs_id;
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
        /// <summary>
        /// Two antenna fields exist, declared 2 then 1. They hold separate values, and the
        /// constructor fills them from different argument positions.
        /// </summary>
        private string _antenaAsociadaFija2;
        public string AntenaAsociadaFija2
        {
            get { return _antenaAsociadaFija2; }
            set
            {
                if (_antenaAsociadaFija2 != value)
                {
                    _antenaAsociadaFija2 = value;


                    HaCambiado = true;
                }
            }
        }
        private string _antenaAsociadaFija1;
        public string AntenaAsociadaFija1
        {
            get { return _antenaAsociadaFija1; }
            set
            {
                if (_antenaAsociadaFija1 != value)
                {
                    _antenaAsociadaFija1 = value;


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
        private string _equipoUtilizadoFija;
        public string EquipoUtilizadoFija
        {
            get { return _equipoUtilizadoFija; }
            set
            {
                if (_equipoUtilizadoFija != value)
                {
                    _equipoUtilizadoFija = value;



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

        

    

        

        /// <summary>
        /// Set true before any constructor body runs. With the internal setter, outside code may
        /// read the flag but cannot reset it.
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
        /// A plain method, not a constructor: it clears all eleven fields to empty strings
        /// directly, so an object whose flag is false stays false even though its data is wiped.
        /// </summary>
        public void Clase()
        {
            _indicativoFija = string.Empty;       
            _acFija = string.Empty;
            _estructuraAsociadaFija = string.Empty;     
            _ad_id =string.Empty;
            _sid_id = string.Empty;      
            _tcs_id = string.Empty;
            _antenaAsociadaFija2 = string.Empty;       
            _ean_id = string.Empty;
            _antenaAsociadaFija1 = string.Empty;  
            _equipoUtilizadoFija = string.Empty;
            _eqp_id= string.Empty;

        }

        /// <summary>
        /// Leaves all fields null, so a later setter call with string.Empty still differs and marks
        /// the object.
        /// </summary>
        public Fijas_5A() { }
        /// <summary>
        /// Argument order matters. antenaAsociadaFija1 is seventh, before ean_id, and
        /// antenaAsociadaFija2 is ninth, after it, unlike the property order. Swapped string
        /// arguments still compile but land in the other antenna field.
        /// </summary>
        public Fijas_5A(string indiativoFija, string acFija,string estructuraAsociadaFija, string ad_id, string sid_id, string tcs_id, string antenaAsociadaFija1,  string ean_id,
            string antenaAsociadaFija2, string equipoUtilizadoFija,string eqp_id)
        {
            // Direct field writes skip the setters, so the new object keeps HaCambiado true.
            _indicativoFija = indiativoFija;
            _acFija = acFija;
            _estructuraAsociadaFija = estructuraAsociadaFija;
            _ad_id = ad_id;
            _sid_id = sid_id;         
            _tcs_id = tcs_id;
            _antenaAsociadaFija1 = antenaAsociadaFija1;   
            _ean_id = ean_id;
            _antenaAsociadaFija2 = antenaAsociadaFija2;        
            _equipoUtilizadoFija = equipoUtilizadoFija;
            _eqp_id = eqp_id;
        }
    }
}
