/*
 * Serializable container for two lists of 9B records; its empty constructor leaves both lists null
 * until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Circuito9B
    {
        public Circuito9B()
        {

        }
        public List<Clase_9B> Lista9B
        {
            get;
            set;
        }
        public List<ClaseEstacionesFijas_9B> ListaEstacionesFijas9B
        {
            get;
            set;
        }
    }
}
