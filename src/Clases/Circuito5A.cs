/*
 * Serializable holder that groups five separate lists under one object. The constructor leaves
 * every list null until a caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace App_Escritorio.Clases
{
    [Serializable()]
    public class Circuito5A
    {
        public Circuito5A()
        {
        }
        public List<Clase_5A> Lista5A { get; set; }
        public List<Repetidoras_5A> ListaRepetidoras5A { get; set; }
        public List<Fijas_5A> ListaFijas5A { get; set; }
        public List<Moviles_5A> ListaMoviles5A { get; set; }
        public List<Portatiles_5A> ListaPortatiles5A { get; set; }
    }
}
