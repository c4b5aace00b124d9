/*
 * Holds two integer lists, IdentificadorFija9B and Puesto9B. Both are null until assigned, and
 * nothing here keeps them the same length or links their entries.
 */
using System.Collections.Generic;

namespace App_Escritorio.Clases
{
    public class idsEstacionesFijas9B
    {
        private List<int> _identificadorFija9B;
        private List<int> _puesto9B;

        public idsEstacionesFijas9B()
        {
        }

        public List<int> IdentificadorFija9B
        {
            get { return _identificadorFija9B; }
            set { _identificadorFija9B = value; }
        }

        public List<int> Puesto9B
        {
            get { return _puesto9B; }
            set { _puesto9B = value; }
        }
    }
}
