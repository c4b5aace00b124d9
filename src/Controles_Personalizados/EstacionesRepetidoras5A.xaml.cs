/*
 * Fills three combo boxes for repeater stations from the shared Persistencia lists, offering only
 * Repetidor equipment, and copies identifiers of the chosen structure or antenna into labels. Two
 * input filters restrict what can be typed in the effective height box and the single-letter box.
 * Leaving the height box rejects values above 2000.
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
    /// Lógica de interacción para EstacionesRepetidoras5A.xaml
    /// </summary>
    public partial class EstacionesRepetidoras5A 
    {
        private List<string> _estructuras = new List<string>();
        private readonly List<string> _antenas = new List<string>();
        private readonly List<string> _equipos = new List<string>();

        public EstacionesRepetidoras5A()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepts digits 0 to 9 (codes 48 to 57), comma (44), period (46) and minus (45); anything
        /// else is marked handled and never reaches the box. Typing "7" (55) passes, while "x"
        /// (120) is blocked. The box is capped at six characters, e.g. "1999.5".
        /// </summary>
        private void EvaluarTeclasPresionadas(object sender, TextCompositionEventArgs e)
        {
            var n = Convert.ToInt32(Convert.ToChar(e.Text));
            if (n >= 48 && n <= 57)
            {
                e.Handled = false;
            }
            else if (n == 44)
            {
                e.Handled = false;
            }
            else if (n == 46)
            {
                e.Handled = false;
            }
            else if (n == 45)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            txtAlturaEfectivaRepetidoras.MaxLength = 6;
        }

        /// <summary>
        /// Rebuilds the structure list in Persistencia order from each record's RegistroEstructura.
        /// </summary>
        public void SeleccionarEstructuras()
        {
            _estructuras.Clear();

            foreach (var structure in Persistencia.Lista2A)
            {
                _estructuras.Add(structure.RegistroEstructura);
            }

        }

        /// <summary>
        /// Keeps looping after a match, so the last record with this registro wins; no match leaves
        /// the labels as they were.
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

        /// <summary>
        /// Same lookup by Codigo, writing IdMarca into the antenna label; the last match wins.
        /// </summary>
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
        /// Only equipment whose Tipo is exactly "Repetidor" is offered here.
        /// </summary>
        public void SeleccionarEquipos()
        {
            _equipos.Clear();
            foreach (var equipment in Persistencia.Lista4A)
            {
                if (equipment.Tipo == "Repetidor")
                {
                    _equipos.Add(equipment.NEquipo);
                }
            }
        }

        /// <summary>
        /// Fills the lists before binding them, then hides all six identifier labels.
        /// </summary>
        private void CargarCombo(object sender, RoutedEventArgs e)
        {
            SeleccionarEstructuras();
            SeleccionarAntenas();
            SeleccionarEquipos();
            cmbEstructuraAsociadaRepetidoras.ItemsSource = _estructuras;
            cmbAntenaAsociadaRepetidoras.ItemsSource = _antenas;
            cmbEquipoAsociadaRepetidoras.ItemsSource = _equipos;
            lblAdId.Visibility = Visibility.Hidden;
            lblSidId.Visibility = Visibility.Hidden;
            lblTcsId.Visibility = Visibility.Hidden;
            lblEanId.Visibility = Visibility.Hidden;
            lblEqpId.Visibility = Visibility.Hidden;
            lblLeqNum.Visibility = Visibility.Hidden;
        }

        private void cmbEstructuraAsociadaRepetidoras_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActualizarEstructuras(cmbEstructuraAsociadaRepetidoras.SelectedItem.ToString());
        }

        private void cmbAntenaAsociadaRepetidoras_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActualizarAntenas(cmbAntenaAsociadaRepetidoras.SelectedItem.ToString());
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

            txtACRepetidoras.MaxLength = 1;
        }

        /// <summary>
        /// Event LostFocus
        /// </summary>
        private void txtAlturaEfectivaRepetidoras_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text skips the check. A dot is turned into a comma before parsing under the
            // current culture, so where comma is the decimal separator "2500.5" reads as 2500.5,
            // exceeds 2000, shows the warning and clears the box. Text that fails to parse, or a
            // value such as 1500, is left unchanged.
            if (txtAlturaEfectivaRepetidoras.Text != "")
            {
                double altura;
                if(Double.TryParse(txtAlturaEfectivaRepetidoras.Text.Replace(".", ","), out altura) && altura > 2000.0)
                {
                    MessageBox.Show("La altura no debe ser superior a 2000 m.");
                    txtAlturaEfectivaRepetidoras.Text = "";
                }
            }
        }

    }
}
