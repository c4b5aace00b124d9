/*
 * Shows a small window with a canvas that carries a rotate transform; the code-behind only loads
 * the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace App_Escritorio.Formularios
{
    /// <summary>
    /// Lógica de interacción para Clock.xaml
    /// </summary>
    public partial class Clock : Window
    {
        public Clock()
        {
            InitializeComponent();
        }
    }
}
