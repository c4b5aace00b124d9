/*
 * Holds one record of six text fields with change tracking. Each property setter stores a new
 * value and raises HaCambiado only when it differs from the stored one. HaCambiado starts true for
 * every new instance, is never lowered here, and only same-assembly code can clear it through the
 * internal setter. Both constructors and Clase assign the fields directly, leaving the flag
 * untouched.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Moviles_5A
    {
        private string _indicativoMovil;
        public string IndicativoMovil
        {
            get { return _indicativoMovil; }
            set
            {
                // Ordinal equality by value: "x" to "x" keeps the flag, while "x" to "X" or "" to
                // null raises it.
                if (_indicativoMovil != value)
                {
                    _indicativoMovil = value;
                    HaCambiado = true;
                }
            }
        }
        private string _acMovil;
        public string AcMovil
        {
            get { return _acMovil; }
            set
            {
                if (_acMovil != value)
                {
                    _acMovil = value;
                    HaCambiado = true;
                }
            }
        }
        private string _antenaMovil;
        public string AntenaMovil
        {
            get { return _antenaMovil; }
            set
            {
                if (_antenaMovil != value)
                {
                    _antenaMovil = value;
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
        private string _equipoUtilizadoMovil;
        public string EquipoUtilizadoMovil
        {
            get { return _equipoUtilizadoMovil; }
            set
            {
                if (_equipoUtilizadoMovil != value)
                {
                    _equipoUtilizadoMovil = value;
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
        /// Field initializers run for both constructors, which is why every new instance reports
        /// itself as changed.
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
        /// A plain method, not a constructor: it blanks all six fields without going through the
        /// setters, so HaCambiado is not updated.
        /// </summary>
        public void Clase()
        {
            _indicativoMovil = string.Empty;
            _acMovil = string.Empty;
            _antenaMovil = string.Empty;
            _ean_id = string.Empty;
            _equipoUtilizadoMovil = string.Empty;
            _eqp_id = string.Empty;
        }
        public Moviles_5A()
        {
            _indicativoMovil = String.Empty;
            _acMovil = String.Empty;
            _antenaMovil = String.Empty;
            _ean_id = String.Empty;
            _equipoUtilizadoMovil = String.Empty;
            _eqp_id = String.Empty;
        }
        /// <summary>
        /// Stores the six arguments by position in field order; null arguments are kept as null.
        /// </summary>
        public Moviles_5A(string indicativoMovil, string acMovil, string antenaMovil, string ean_id,
            string equipoUtilizadoMovil, string eqp_id)
        {
            _indicativoMovil = indicativoMovil;
            _acMovil = acMovil;
            _antenaMovil = antenaMovil;
            _ean_id = ean_id;
            _equipoUtilizadoMovil = equipoUtilizadoMovil;
            _eqp_id = eqp_id;
        }
    }
}
