/*
 * Works on the shared Persistencia data for the RC-15A form. It shows the 2A, 3A, 4A, 9A and 9B
 * lists, runs the association and linking steps, and builds and fills per-station structures for
 * every 5A circuit. All buttons act on static lists, so Limpiar must run before Crear MFT is
 * pressed again, or a second set of structures is appended.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using App_Escritorio.Clases;

namespace App_Escritorio.Formularios
{
    /// <summary>
    /// Lógica de interacción para FormularioRc15A.xaml
    /// </summary>
    public partial class FormularioRc15A : Window
    {
        Funciones ayuda = new Funciones();
        public FormularioRc15A()
        {
            InitializeComponent();
        }

        private void BtnResultadosClick(object sender, RoutedEventArgs e)
        {
            this.dtg2A.ItemsSource = Persistencia.Lista2A;
            this.dtg3A.ItemsSource = Persistencia.Lista3A;
            this.dtg4A.ItemsSource = Persistencia.Lista4A;
            this.dtg9A.ItemsSource = Persistencia.Lista9A;
            // Only the first 9B circuit is shown; with no circuits this index throws.
            this.dtg9B.ItemsSource = Persistencia.Circuito9B[0].Lista9B;
            this.dtgEstacionesfijas.ItemsSource = Persistencia.Circuito9B[0].ListaEstacionesFijas9B;
            this.dtgIDS.ItemsSource = Persistencia.AsociacionIds;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {

        }

        private void BtnCompletarClick(object sender, RoutedEventArgs e)
        {
            // Fixed stations are associated before principal structures, and linking runs last
            // over both.
            this.ayuda.AsociarEstructurasFijas();
            this.ayuda.AsociarEstructurasPrincipales();
            this.ayuda.EnlazarEstructuras();
            dtgIDSAsociados.ItemsSource = Persistencia.AsociacionIds;
        }

        private void BtnLimpiarClick(object sender, RoutedEventArgs e)
        {
            Persistencia.AsociacionIds.Clear();
            Persistencia.CircuitosIds5A.Clear();
        }

        private void BtnCrearMftClick(object sender, RoutedEventArgs e)
        {
            ayuda.CrearCircuitosMt();
        }

        private void BtnLlenarMftClick(object sender, RoutedEventArgs e)
        {
            // Repeaters, fixed stations, mobiles, then portables are filled, in this fixed order.
            ayuda.AsignarRepetidoras();
            ayuda.AsignarFijas();
            ayuda.AsignarMoviles();
            ayuda.AsignarPortatiles();
        }
    }
}
