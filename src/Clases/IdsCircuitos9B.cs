/*
 * Holder for a list of Ids9B records; it is not marked Serializable, and the list stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace App_Escritorio.Clases
{
    public class IdsCircuitos9B
    {
        private List<Ids9B> _datosPor9B;

        public IdsCircuitos9B()
        {
        }

        public List<Ids9B> ListaDatosPor9B
        {
            get { return _datosPor9B; }
            set { _datosPor9B = value; }
        }
    }
}
