/*
 * Fills three combo boxes from the shared Persistencia lists and shows fields of the chosen
 * structure and antenna in labels. On load, the Seleccionar methods rebuild the private string
 * lists that become the combos' item sources. A selection hands its text to an Actualizar method,
 * which searches the same Persistencia list again for the matching record.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App_Escritorio.Clases;

namespace App_Escritorio.Controles_Personalizados
{
    /// <summary>
    /// Lógica de interacción para EstacionesFijas5A.xaml
    /// </summary>
    public partial class EstacionesFijas5A
    {
        /// <summary>
        /// Item sources for the structure, antenna and equipment combos; the Seleccionar methods
        /// clear and refill these same instances.
        /// </summary>
        private List<string> _estructuras = new List<string>();
        private readonly List<string> _antenas = new List<string>();
        private readonly List<string> _equipos = new List<string>();

        public EstacionesFijas5A()
        {
            InitializeComponent();
        }

        public void SeleccionarEstructuras()
        {
            _estructuras.Clear();
            foreach (var structure in Persistencia.Lista2A)
            {
                _estructuras.Add(structure.RegistroEstructura);
            }
        }

        private void EvaluarAMIE(object sender, TextCompositionEventArgs e)
        {
            switch (Convert.ToInt32(Convert.ToChar(e.Text)))
            {
                case 65://A
                case 69://E
                case 73://I
                case 77://M
                    e.Handled = false;
                    break;
                default:
                    e.Handled = true;
                    break;
            }
            txtACFijas.MaxLength = 1;
        }

        /// <summary>
        /// Scans the whole list without stopping, so with duplicate registros the last match fills
        /// the labels, and an unknown id leaves the previous values shown.
        /// </summary>
        public void ActualizarEstructuras(string id)
        {
            foreach (var item in Persistencia.Lista2A)
            {
                if (item.RegistroEstructura == id)
                {
                    lblAdId.Content = item.IdEstructura;
                    lblSidId.Content = item.SidId;
                    lblTcsId.Content = item.TcsId;
                }
            }
        }

        public void SeleccionarAntenas()
        {
            _antenas.Clear();
            foreach (var antenna in Persistencia.Lista3A)
            {
                _antenas.Add(antenna.Codigo);
            }
        }

        public void ActualizarAntenas(string id)
        {
            foreach (var item in Persistencia.Lista3A)
            {
                if (id == item.Codigo)
                {
                    lblEanId.Content = item.IdMarca;

                }
            }
        }

        /// <summary>
        /// Keeps equipment whose Tipo is exactly "Fija" or "Móvil"; string == compares ordinally
        /// and case-sensitively, so "fija" is dropped.
        /// </summary>
        public void SeleccionarEquipos()
        {
            _equipos.Clear();
            foreach (var equipment in Persistencia.Lista4A)
            {
                if (equipment.Tipo == "Fija")
                {
                    _equipos.Add(equipment.NEquipo);
                }
                if (equipment.Tipo == "Móvil")
                {
                    _equipos.Add(equipment.NEquipo);
                }
            }
        }

        /// <summary>
        /// The lists are refilled before being assigned, so each combo starts with the current
        /// Persistencia contents; the id labels start hidden.
        /// </summary>
        private void CargarCombo(object sender, RoutedEventArgs e)
        {
            SeleccionarEstructuras();
            SeleccionarAntenas();
            SeleccionarEquipos();
            cmbEstructuraUtilizadaFijas.ItemsSource = _estructuras;
            cmbAntenaUtilizadaFijas.ItemsSource = _antenas;
            cmbEquipoUtilizadoFijas.ItemsSource = _equipos;
            lblAdId.Visibility = Visibility.Hidden;
            lblEanId.Visibility = Visibility.Hidden;
            lblEqpId.Visibility = Visibility.Hidden;
        }

        private void cmbEstructuraUtilizadaFijas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActualizarEstructuras(cmbEstructuraUtilizadaFijas.SelectedItem.ToString());
        }

        private void cmbAntenaUtilizadaFijas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActualizarAntenas(cmbAntenaUtilizadaFijas.SelectedItem.ToString());
        }   
    }
}
