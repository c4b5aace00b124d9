/*
 * Holds one row of fixed-station data as fifteen string fields, each behind a property whose
 * setter stores the new value and raises HaCambiado only when that value differs from the stored
 * one. HaCambiado starts true, so objects built by either constructor count as changed, and only
 * code in the same assembly can set it back to false. The full constructor and the Clase method
 * write the backing fields directly, so neither touches the flag. Because the type is marked
 * serializable, its private fields, the flag included, travel with it.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class ClaseEstacionesFijas_9B
    {
        private string _leqNum;
        public string LeqNum
        {
            get { return _leqNum; }
            set
            {
                // String != compares by value with ordinal rules, so assigning an equal string,
                // even a different instance, leaves HaCambiado untouched, while a change only in
                // case such as "a" to "A" counts as a change.
                if (_leqNum != value)
                {
                    _leqNum = value;



                    // This line runs only on a real change, so reassigning the value already
                    // stored will not re-mark an object whose flag was cleared.
                    HaCambiado = true;
                }
            }
        }

        private string _tcs_id2;
        public string Tcs_Id2
        {
            get { return _tcs_id2; }
            set
            {
                if (_tcs_id2 != value)
                {
                    _tcs_id2 = value;



                    HaCambiado = true;
                }
            }
        }


        private string _eqp_id2;
        public string Eqp_Id2
        {
            get { return _eqp_id2; }
            set
            {
                if (_eqp_id2 != value)
                {
                    _eqp_id2 = value;



                    HaCambiado = true;
                }
            }
        }

        private string _ean_id2;
        public string Ean_Id2
        {
            get { return _ean_id2; }
            set
            {
                if (_ean_id2 != value)
                {
                    _ean_id2 = value;



                    HaCambiado = true;
                }
            }
        }


        private string _indicativo2;
        public string Indicativo2
        {
            get { return _indicativo2; }
            set
            {
                if (_indicativo2 != value)
                {
                    _indicativo2 = value;



                    HaCambiado = true;
                }
            }
        }



        private string _ac2;
        public string Ac2
        {
            get { return _ac2; }
            set
            {
                if (_ac2 != value)
                {
                    _ac2 = value;


                    HaCambiado = true;
                }
            }
        }
        private string _estructuraAsociada2;
        public string EstructuraAsociada2
        {
            get { return _estructuraAsociada2; }
            set
            {
                if (_estructuraAsociada2 != value)
                {
                    _estructuraAsociada2 = value;



                    HaCambiado = true;
                }
            }
        }
        private string _ad_id2;
        public string Ad_Id2
        {
            get { return _ad_id2; }
            set
            {
                if (_ad_id2 != value)
                {
                    _ad_id2 = value;


                    HaCambiado = true;
                }
            }
        }


        private string _sid_id2;
        public string Sid_Id2
        {
            get { return _sid_id2; }
            set
            {
                if (_sid_id2 != value)
                {
                    _sid_id2 = value;



                    HaCambiado = true;
                }
            }
        }
        private string _antenaAsociada2;
        public string AntenaAsociada2
        {
            get { return _antenaAsociada2; }
            set
            {
                if (_antenaAsociada2 != value)
                {
                    _antenaAsociada2 = value;


                    HaCambiado = true;
                }
            }
        }

      

        private string _maxpoteciaSalida2;
        public string MaxPotenciaSalida2
        {
            get { return _maxpoteciaSalida2; }
            set
            {
                if (_maxpoteciaSalida2 != value)
                {
                    _maxpoteciaSalida2 = value;


                    HaCambiado = true;
                }
            }
        }
        private string _equipoutilizado2;
        public string EquipoUtilizado2
        {
            get { return _equipoutilizado2; }
            set
            {
                if (_equipoutilizado2 != value)
                {
                    _equipoutilizado2 = value;


                    HaCambiado = true;
                }
            }
        }


        private string _distanciaCentralFija2;
        /// <summary>
        /// DistanciaCentralFija has no 2 suffix but reads and writes _distanciaCentralFija2, which
        /// the full constructor fills from distanciaCentralFija2.
        /// </summary>
        public string DistanciaCentralFija
        {
            get { return _distanciaCentralFija2; }
            set
            {
                if (_distanciaCentralFija2 != value)
                {
                    _distanciaCentralFija2 = value;


                    HaCambiado = true;
                }
            }
        }
        private string _efc;
        public string EstructuraFc
        {
            get { return _efc; }
            set
            {
                if (_efc != value)
                {
                    _efc = value;
                    HaCambiado = true;
                }
            }
        }


        
        private string _afc;
        public string AntenaFc
        {
            get { return _afc; }
            set
            {
                if (_afc != value)
                {
                    _afc = value;


                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// The initializer runs before any constructor body, so both constructors yield true. The
        /// setter below is internal, so code outside this assembly can read the flag but cannot
        /// clear it.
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
        /// An ordinary method, not a constructor: it overwrites all fifteen fields with empty
        /// strings straight into the fields, so HaCambiado keeps whatever value it had even though
        /// the visible data changed.
        /// </summary>
        public void Clase()
        {
            _leqNum = string.Empty;
            _indicativo2 =string.Empty;
            _ac2 = string.Empty;
            _estructuraAsociada2 = string.Empty;       
            _ad_id2 = string.Empty;
            _sid_id2 = string.Empty;       
            _tcs_id2 = string.Empty;
            _antenaAsociada2 = string.Empty;          
            _ean_id2 = string.Empty;       
            _maxpoteciaSalida2 = string.Empty;
            _equipoutilizado2 = string.Empty;          
            _eqp_id2 = string.Empty;
            _distanciaCentralFija2 = string.Empty;
            _efc = string.Empty;
            _afc = string.Empty;
        }

        /// <summary>
        /// Leaves every string field null, so a later setter call with an empty string still counts
        /// as a change, since null != string.Empty.
        /// </summary>
        public ClaseEstacionesFijas_9B() { }
        /// <summary>
        /// Parameters are positional and ordered differently from the property declarations (for
        /// example indiativo2 is second and tcsId seventh), so callers must follow this list. Null
        /// arguments are stored as given.
        /// </summary>
        public ClaseEstacionesFijas_9B(string leqNum,string indiativo2, string ac2,string estructuraAsociada2, string adId,          
            string sidId,  string tcsId, string antenaAsociada2,  string eanId,
            string maxPotenciaSalida2,string equipoUtilizado2,string eqpId ,
            string distanciaCentralFija2, string estructuraFc,  string antenaFC)
        {
           // Assignments go to fields, not properties, so a freshly built object keeps HaCambiado
           // at its initial true without any setter comparison.
           _leqNum = leqNum;
            _indicativo2 = indiativo2;
            _ac2 = ac2;
            _estructuraAsociada2 = estructuraAsociada2;
            _ad_id2 = adId;
            _sid_id2 = sidId;
            _tcs_id2 = tcsId;
            _antenaAsociada2 = antenaAsociada2;
            _ean_id2 = eanId;
            _maxpoteciaSalida2 = maxPotenciaSalida2;
            _equipoutilizado2 = equipoUtilizado2;
            _eqp_id2 = eqpId;
            _distanciaCentralFija2 = distanciaCentralFija2;
            _efc = estructuraFc;
            _afc = antenaFC;
        }
    }
}
