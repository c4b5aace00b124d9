/*
 * Holds one record of text fields and tracks whether it needs saving. Every text value sits in a
 * private field behind a property, and each setter raises HaCambiado only when the new value
 * differs from the stored one. A new instance starts with HaCambiado true, and no member shown
 * here ever sets it back to false. Only code in the same assembly can clear it, through the
 * internal setter, or set Validar. The class is marked serializable, so the runtime serializer
 * stores and restores the private fields, the flag's field included, as they are.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Clase_9B
    {
        /// <summary>
        /// Every string property below follows one pattern: the getter returns the field, and the
        /// setter writes the field and marks the object changed only when the value actually
        /// differs.
        /// </summary>
        private string _nSistema;
        public string NSistema
        {
            get { return _nSistema; }
            set
            {
                // The comparison uses string equality by value and is ordinal, so case matters.
                // For example, replacing "3" with "3" changes nothing, while "3" to "4", "a" to
                // "A", or an empty string to null sets the flag.
                if (_nSistema != value)
                {
                    _nSistema = value;
                    // The flag is only ever raised here, never lowered, so after one real change
                    // it stays true until internal code clears it.
                    HaCambiado = true;
                }
            }
        }

        private string _nEstacionesPorSistema;
        public string NEstacionesPorSistema
        {
            get { return _nEstacionesPorSistema; }
            set
            {
                if (_nEstacionesPorSistema != value)
                {
                    _nEstacionesPorSistema = value;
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

        private string _tipoOperacion;
        public string TipoOperacion
        {
            get { return _tipoOperacion; }
            set
            {
                if (_tipoOperacion != value)
                {
                    _tipoOperacion = value;
                    HaCambiado = true;
                }
            }
        }

        private string _indicativo1;
        public string Indicativo1
        {
            get { return _indicativo1; }
            set
            {
                if (_indicativo1 != value)
                {
                    _indicativo1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ac1;
        public string Ac1
        {
            get { return _ac1; }
            set
            {
                if (_ac1 != value)
                {
                    _ac1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _estructuraAsociada1;
        public string EstructuraAsociada1
        {
            get { return _estructuraAsociada1; }
            set
            {
                if (_estructuraAsociada1 != value)
                {
                    _estructuraAsociada1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ad_id_1;
        public string Ad_Id_1
        {
            get { return _ad_id_1; }
            set
            {
                if (_ad_id_1 != value)
                {
                    _ad_id_1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _sid_id_1;
        public string Sid_Id_1
        {
            get { return _sid_id_1; }
            set
            {
                if (_sid_id_1 != value)
                {
                    _sid_id_1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _tcs_id_1;
        public string Tcs_Id_1
        {
            get { return _tcs_id_1; }
            set
            {
                if (_tcs_id_1 != value)
                {
                    _tcs_id_1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _antenaAsociada1;
        public string AntenaAsociada1
        {
            get { return _antenaAsociada1; }
            set
            {
                if (_antenaAsociada1 != value)
                {
                    _antenaAsociada1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _ean_id_1;
        public string Ean_Id_1
        {
            get { return _ean_id_1; }
            set
            {
                if (_ean_id_1 != value)
                {
                    _ean_id_1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _maxPotenciaSalida1;
        public string MaxPotenciaSalida1
        {
            get { return _maxPotenciaSalida1; }
            set
            {
                if (_maxPotenciaSalida1 != value)
                {
                    _maxPotenciaSalida1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _equipoUtilizado1;
        public string EquipoUtilizado1
        {
            get { return _equipoUtilizado1; }
            set
            {
                if (_equipoUtilizado1 != value)
                {
                    _equipoUtilizado1 = value;
                    HaCambiado = true;
                }
            }
        }

        private string _eqp_id_1;
        public string Eqp_Id_1
        {
            get { return _eqp_id_1; }
            set
            {
                if (_eqp_id_1 != value)
                {
                    _eqp_id_1 = value;
                    HaCambiado = true;
                }
            }
        }

        /// <summary>
        /// Validar starts false, is changed only through its internal setter, and is not involved
        /// in change tracking; no code shown here reads it.
        /// </summary>
        private bool _validar;
        public bool Validar
        {
            get { return _validar; }
            internal set { _validar = value; }
        }

        /// <summary>
        /// The constructors assign the fields directly rather than through the setters, so this
        /// initializer alone makes every new instance start as changed.
        /// </summary>
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación de la base de datos
        // Como el valor predeterminado es true, todos los nuevos deberían pasar a la base
        public bool HaCambiado
        {
            get { return _haCambiado; }
            // The setter is internal, so only code in the same assembly can mark the object as
            // unchanged.
            internal set { _haCambiado = value; }
        }

        /// <summary>
        /// Clase is an ordinary method despite its name, not a constructor, and it can be called at
        /// any time. It empties every text field directly, so HaCambiado keeps whatever value it
        /// had before the call.
        /// </summary>
        public void Clase()
        {
            _nSistema = string.Empty;
            _nEstacionesPorSistema = string.Empty;
            _bandaFrecuencia = string.Empty;
            _tipoOperacion = string.Empty;
            _indicativo1 = string.Empty;
            _ac1 = string.Empty;
            _estructuraAsociada1 = string.Empty;
            _ad_id_1 = string.Empty;
            _sid_id_1 = string.Empty;
            _tcs_id_1 = string.Empty;
            _antenaAsociada1 = string.Empty;
            _ean_id_1 = string.Empty;
            _maxPotenciaSalida1 = string.Empty;
            _equipoUtilizado1 = string.Empty;
            _eqp_id_1 = string.Empty;
        }

        /// <summary>
        /// Sets every text field to an empty string, so no property returns null until a caller
        /// assigns null.
        /// </summary>
        public Clase_9B()
        {
            _nSistema = String.Empty;
            _nEstacionesPorSistema = String.Empty;
            _bandaFrecuencia = String.Empty;
            _tipoOperacion = String.Empty;
            _indicativo1 = String.Empty;
            _ac1 = String.Empty;
            _estructuraAsociada1 = String.Empty;
            _ad_id_1 = String.Empty;
            _sid_id_1 = String.Empty;
            _tcs_id_1 = String.Empty;
            _antenaAsociada1 = String.Empty;
            _ean_id_1 = String.Empty;
            _maxPotenciaSalida1 = String.Empty;
            _equipoUtilizado1 = String.Empty;
            _eqp_id_1 = String.Empty;
        }

        /// <summary>
        /// The fifteen values are assigned by position, in field order, with no null or format
        /// check. Because every parameter is a string, passing two arguments in swapped order still
        /// compiles and stores them in the wrong fields.
        /// </summary>
        public Clase_9B(string nSistema, string nEstacionesPorSistema, string bandaFrecuencia, string tipoOperacion,
            string indicativo1, string ac1, string estructuraAsociada1, string adId1, string sidId1,
            string tcsId1, string antenaAsociada1, string eanId1, string maxPotenciaSalida1,
            string equipoUtilizado1, string eqpId1)
        {
            _nSistema = nSistema;
            _nEstacionesPorSistema = nEstacionesPorSistema;
            _bandaFrecuencia = bandaFrecuencia;
            _tipoOperacion = tipoOperacion;
            _indicativo1 = indicativo1;
            _ac1 = ac1;
            _estructuraAsociada1 = estructuraAsociada1;
            _ad_id_1 = adId1;
            _sid_id_1 = sidId1;
            _tcs_id_1 = tcsId1;
            _antenaAsociada1 = antenaAsociada1;
            _ean_id_1 = eanId1;
            _maxPotenciaSalida1 = maxPotenciaSalida1;
            _equipoUtilizado1 = equipoUtilizado1;
            _eqp_id_1 = eqpId1;
        }
    }
}
