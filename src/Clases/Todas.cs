using System;

namespace App_Escritorio.Clases
{
    // Persistencia.Todas names it; nothing stores anything in it.
    [Serializable()]
    public class Todas
    {
    }
}
