/*
 * Serializable holder for a list of IdsMT records; the list stays null until assigned, because the
 * constructor creates none.
 */
using System;
using System.Collections.Generic;

namespace App_Escritorio.Clases
{
    [Serializable]
    public class IdsCircuitos5A
    {
        private List<IdsMT> _datosPorCircuito;


        public IdsCircuitos5A()
        {
        }

        public List<IdsMT> ListaDatosPorEstacion
        {
            get { return _datosPorCircuito; }
            set { _datosPorCircuito = value; }
        }

    }
}
