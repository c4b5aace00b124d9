/*
 * Builds the shared MDBA data for the 9A and 9B forms from the static Persistencia lists when the
 * window loads. It also lets the user link point-to-point structures or clear the 9A id
 * associations.
 */
using System.Windows;
using System.Windows.Controls;
using App_Escritorio.Clases;

namespace App_Escritorio
{
    /// <summary>
    /// Lógica de interacción para VentanaLlenar9A.xaml
    /// </summary>
    public partial class VentanaLlenar9A : Window
    {
        Funciones ayuda = new Funciones();
        private int num9A;
        
        public VentanaLlenar9A()
        {
            InitializeComponent();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            if (Persistencia.Lista9A.Count != 0)
            {
                // The empty MDBA structure is sized by how many 9A rows exist; with no rows, no
                // structure is built.
                this.num9A = Persistencia.Lista9A.Count;
                ayuda.CrearEstructuraVaciaMdba(num9A);
            }
            if (Persistencia.Circuito9B.Count!=0)
            {
                ayuda.CrearCircuitos9B();
            }
        }

        private void btnCrear9A_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnVaciar_Click(object sender, RoutedEventArgs e)
        {
            Persistencia.AsociarIds9A.Clear();
        }

        private void btnLlenar9A_Click(object sender, RoutedEventArgs e)
        {
            // Association runs before linking, and the two calls keep this order.
            ayuda.AsociarPuntoPunto();
            ayuda.EnlazarEstructurasPuntoPunto();
        }
    }
}
