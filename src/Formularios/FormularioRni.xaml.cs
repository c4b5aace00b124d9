/*
 * Shows the shared 15A list in a grid when the window loads.
 */
using System.Windows;
using System.Windows.Controls;
using App_Escritorio.Clases;

namespace App_Escritorio.Formularios
{
    /// <summary>
    /// Lógica de interacción para FormularioRni.xaml
    /// </summary>
    public partial class FormularioRni : Window
    {
        public FormularioRni()
        {
            InitializeComponent();
        }

        private void Load(object sender, RoutedEventArgs e)
        {
            dtg15A.Columns.Clear(); dtg15A.Items.Clear(); dtg15A.ItemsSource = null;
            dtg15A.ItemsSource = Persistencia.Lista15A;
        }
    }
}
