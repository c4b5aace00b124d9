/*
 * Groups the lists of each record type under one root object so they can be serialized together,
 * either as a field graph or as XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace App_Escritorio.Clases
{
    [Serializable]
    [XmlRoot]
    public class PersistenciaBinaria
    {
        /// <summary>
        /// These are auto-properties with no constructor, so every list is null until assigned.
        /// Readers must check for null before iterating.
        /// </summary>
        public List<Clase_1A> Lista1A { get; set; }

        public List<Clase_1B> Lista1B { get; set; }

        public List<Clase_2A> Lista2A { get; set; }

        public List<Clase_3A> Lista3A { get; set; }

        public List<Clase_4A> Lista4A { get; set; }

        public List<Clase_9A> Lista9A { get; set; }

        public List<Circuito9B> Circuito9B { get; set; }

        public List<Clase15A> Lista15A { get; set; }

        public List<Circuito5A> Circuitos5A { get; set; }

        public List<IdsPuntoPunto> AsociarIds9A { get; set; }

        public List<Ids9B> AsociacionIds { get; set; }

        public List<IdsCircuitos5A> CircuitosMt { get; set; }
        
    }
}
