using System.Windows;

namespace App_Escritorio
{
    /// <summary>
    /// Ventana Acerca de: el nombre y la versión del programa.
    /// </summary>
    public partial class AcercaDe : Window
    {
        public AcercaDe()
        {
            InitializeComponent();
        }
    }
}
