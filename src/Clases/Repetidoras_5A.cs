/*
 * Holds one record of twelve text fields with change tracking. Each property setter compares the
 * incoming value with the stored one and raises HaCambiado only on a real difference, so repeated
 * assignments of the same value cost nothing. The flag starts true on every instance, is never
 * lowered by this class, and can be cleared only through the internal setter from the same
 * assembly. The constructors and Clase write the fields directly and never touch the flag, and
 * serialization carries the flag along with the data.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Repetidoras_5A
    {
        private string _indicativoRepetidora;
        public string IndicativoRepetidora
        {
            get { return _indicativoRepetidora; }
            set
            {
                // The comparison is ordinal and by value: "A1" to "a1" counts as a change, and so
                // does an empty string to null.
                if (_indicativoRepetidora != value)
                {
                    _indicativoRepetidora = value;
                    HaCambiado = true;
                }
            }
        }
        private string _acRepetidora;
        public string AcRepetidora
        {
            get { return _acRepetidora; }
            set
            {
                if (_acRepetidora != value)
                {
                    _acRepetidora = value;
                    HaCambiado = true;
                }
            }
        }
        private string _estructuraAsociadaRepetidora;
        public string EstructuraAsociadaRepetidora
        {
            get { return _estructuraAsociadaRepetidora; }
            set
            {
                if (_estructuraAsociadaRepetidora != value)
                {
                    _estructuraAsociadaRepetidora = value;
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
        /// There are two antenna fields but only one Ean_id, which is stored beside the first
        /// antenna field; nothing here ties it to either antenna.
        /// </summary>
        private string _antenaAsociadaRepetidora1;
        public string AntenaAsociadaRepetidora1
        {
            get { return _antenaAsociadaRepetidora1; }
            set
            {
                if (_antenaAsociadaRepetidora1 != value)
                {
                    _antenaAsociadaRepetidora1 = value;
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
        private string _antenaAsociadaRepetidora2;
        public string AntenaAsociadaRepetidora2
        {
            get { return _antenaAsociadaRepetidora2; }
            set
            {
                if (_antenaAsociadaRepetidora2 != value)
                {
                    _antenaAsociadaRepetidora2 = value;
                    HaCambiado = true;
                }
            }
        }
        /// <summary>
        /// The height is kept as free text, and no conversion or range check happens here, so any
        /// string, an empty one included, is stored as given.
        /// </summary>
        private string _alturaAntenaRepetidora;
        public string AlturaAntenaRepetidora
        {
            get { return _alturaAntenaRepetidora; }
            set
            {
                if (_alturaAntenaRepetidora != value)
                {
                    _alturaAntenaRepetidora = value;
                    HaCambiado = true;
                }
            }
        }
        private string _equipoUtilizadoRepetidora;
        public string EquipoUtilizadoRepetidora
        {
            get { return _equipoUtilizadoRepetidora; }
            set
            {
                if (_equipoUtilizadoRepetidora != value)
                {
                    _equipoUtilizadoRepetidora = value;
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
        /// This initializer is the only place the flag starts out, so an instance built by either
        /// constructor is already marked changed before any property is set.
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
        /// An ordinary method, not a constructor: it resets all twelve fields to empty strings
        /// directly, so unlike the setters it does not raise HaCambiado.
        /// </summary>
        public void Clase()
        {
            _indicativoRepetidora = string.Empty;
            _acRepetidora = string.Empty;
            _estructuraAsociadaRepetidora = string.Empty;
            _ad_id = string.Empty;
            _sid_id = string.Empty;
            _tcs_id = string.Empty;
            _antenaAsociadaRepetidora1 = string.Empty;
            _ean_id = string.Empty;
            _antenaAsociadaRepetidora2 = string.Empty;
            _alturaAntenaRepetidora = string.Empty;
            _equipoUtilizadoRepetidora = string.Empty;
            _eqp_id = string.Empty;
        }
        /// <summary>
        /// Starts every field as an empty string, so the getters return "" rather than null until a
        /// caller assigns null.
        /// </summary>
        public Repetidoras_5A()
        {
            _indicativoRepetidora = String.Empty;
            _acRepetidora = String.Empty;
            _estructuraAsociadaRepetidora = String.Empty;
            _ad_id = String.Empty;
            _sid_id = String.Empty;
            _tcs_id = String.Empty;
            _antenaAsociadaRepetidora1 = String.Empty;
            _ean_id = String.Empty;
            _antenaAsociadaRepetidora2 = String.Empty;
            _alturaAntenaRepetidora = String.Empty;
            _equipoUtilizadoRepetidora = String.Empty;
            _eqp_id = String.Empty;
        }
        /// <summary>
        /// The twelve arguments map by position onto the fields in declaration order, with no
        /// validation. Since they are all strings, swapping two of them still compiles and stores
        /// the values in the wrong fields.
        /// </summary>
        public Repetidoras_5A(string indicativoRepetidora, string acRepetidora,
            string estructuraAsociadaRepetidora, string ad_id, string sid_id, string tcs_id,
            string antenaAsociadaRepetidora1, string ean_id, string antenaAsociadaRepetidora2,
            string alturaAntenaRepetidora, string equipoUtilizadoRepetidora, string eqp_id)
        {
            _indicativoRepetidora = indicativoRepetidora;
            _acRepetidora = acRepetidora;
            _estructuraAsociadaRepetidora = estructuraAsociadaRepetidora;
            _ad_id = ad_id;
            _sid_id = sid_id;
            _tcs_id = tcs_id;
            _antenaAsociadaRepetidora1 = antenaAsociadaRepetidora1;
            _ean_id = ean_id;
            _antenaAsociadaRepetidora2 = antenaAsociadaRepetidora2;
            _alturaAntenaRepetidora = alturaAntenaRepetidora;
            _equipoUtilizadoRepetidora = equipoUtilizadoRepetidora;
            _eqp_id = eqp_id;
        }
    }
}
