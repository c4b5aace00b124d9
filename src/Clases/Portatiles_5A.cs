/*
 * Holds one record of four text fields with change tracking. A property setter raises HaCambiado
 * only when the new value differs from the stored one, and nothing here sets it back to false. The
 * flag starts true, and only same-assembly code can clear it. Constructors and Clase write the
 * fields directly.
 */
using System;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Portatiles_5A
    {
        private string _indicativoPortatil;
        public string IndicativoPortatil
        {
            get { return _indicativoPortatil; }
            set
            {
                // Setting an equal string leaves the flag alone; any difference, including case or
                // null versus empty, raises it.
                if (_indicativoPortatil != value)
                {
                    _indicativoPortatil = value;
                    HaCambiado = true;
                }
            }
        }
        private string _acPortatil;
        public string AcPortatil
        {
            get { return _acPortatil; }
            set
            {
                if (_acPortatil != value)
                {
                    _acPortatil = value;
                    HaCambiado = true;
                }
            }
        }
        private string _equipoUtilizadoPortatil;
        public string EquipoUtilizadoPortatil
        {
            get { return _equipoUtilizadoPortatil; }
            set
            {
                if (_equipoUtilizadoPortatil != value)
                {
                    _equipoUtilizadoPortatil = value;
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
        private bool _haCambiado = true;
        // indica si el objeto ha sido modificado despues de su recuperación de la base de datos
        // Como el valor predeterminado es true, todos los nuevos deberían pasar a la base
        public bool HaCambiado
        {
            get { return _haCambiado; }
            internal set { _haCambiado = value; }
        }
        /// <summary>
        /// Empties all four fields directly, without going through the setters, so HaCambiado keeps
        /// its current value.
        /// </summary>
        public void Clase()
        {
            _indicativoPortatil = string.Empty;
            _acPortatil = string.Empty;
            _equipoUtilizadoPortatil = string.Empty;
            _eqp_id = string.Empty;
        }
        public Portatiles_5A()
        {
            _indicativoPortatil = String.Empty;
            _acPortatil = String.Empty;
            _equipoUtilizadoPortatil = String.Empty;
            _eqp_id = String.Empty;
        }
        /// <summary>
        /// Takes the four values by position in field order, with no checks; a null stays null.
        /// </summary>
        public Portatiles_5A(string indicativoPortatil, string acPortatil, string equipoUtilizadoPortatil,
            string eqp_id)
        {
            _indicativoPortatil = indicativoPortatil;
            _acPortatil = acPortatil;
            _equipoUtilizadoPortatil = equipoUtilizadoPortatil;
            _eqp_id = eqp_id;
        }
    }
}
