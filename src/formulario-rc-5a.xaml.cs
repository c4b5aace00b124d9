/*
 * Edits the FO-DRE-05 circuit forms as one tab per circuit, kept in step with the shared list
 * Persistencia.Circuitos5A. Main rebuilds the tabs and station rows from that list. Leer walks the
 * tabs back into fresh Circuito5A objects. Guarda swaps those objects into the list, and Comparar
 * (through Texto) weighs them against it to decide whether saving, closing or validating needs
 * attention. Validation checks only what is already saved, so the tabs must be saved first.
 * Success sets the Validar flag on each circuit, and Bloquear disables the tabs until Habilitar
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App_Escritorio.Clases;
using App_Escritorio.Controles_Personalizados;

namespace App_Escritorio
{
    /// <summary>
    ///     Interaction logic for formulario-rc-5a.xaml: una pestaña con un Formato5A por circuito.
    /// </summary>
    public partial class FormularioRc5A : Window
    {
        // Funciones.CrearEstructuraVaciaMt numera las estaciones desde aquí, seguidas en todos los circuitos,
        // y AsignarRepetidoras/AsignarFijas las unen por Eqp_id.
        private const int PrimerEqpId = 10431;

        public FormularioRc5A()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Método para crear las pestañas
        /// </summary>
        private Formato5A CrearPestaña()
        {
            // Tabs are numbered from 1 by position, so a new tab takes the number after the
            // existing ones. BtnEliminarForma5AClick renumbers after a delete so the numbers stay
            // consecutive.
            var numero = tbCtrlForma5A.Items.Count + 1;
            //Formato5A lee lblEqpId y lblLeqNum al cargarse
            var forma = new Formato5A
            {
                lblEqpId = {Content = PrimerEqpId},
                lblLeqNum = {Content = 0},
                txtNCircuito = {Content = numero.ToString()}
            };
            // Forma casts its way through exactly this TabItem, ScrollViewer, Formato5A nesting.
            // Changing it here without changing Forma makes every Forma call throw
            // InvalidCastException.
            var pestaña = new TabItem {Header = numero, Content = new ScrollViewer {Content = forma}};
            tbCtrlForma5A.Items.Add(pestaña);
            pestaña.Focus();
            return forma;
        }

        /// <summary>
        /// Returns the form inside tab i. i must lie in 0..Items.Count-1, and the tab must have
        /// been built by CrearPestaña.
        /// </summary>
        private Formato5A Forma(int i)
        {
            return (Formato5A)((ScrollViewer)((TabItem)tbCtrlForma5A.Items[i]).Content).Content;
        }

        private void BtnNuevaForma5AClick(object sender, RoutedEventArgs e)
        {
            CrearPestaña();
        }

        private void BtnEliminarForma5AClick(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show("¿Desea eliminar el Formulario FO-DRE-05 actual?", "ELIMINAR FO-DRE-05",
                MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (result != MessageBoxResult.OK) return;
            // Removes whichever tab is selected. The loop then rewrites both the header and the
            // form's circuit number from the new positions; for example, deleting tab 2 of 3 turns
            // the old tab 3 into header 2 with circuit "2".
            tbCtrlForma5A.Items.Remove(tbCtrlForma5A.SelectedItem);
            for (int i = 0; i < tbCtrlForma5A.Items.Count; i++)
            {
                ((TabItem)tbCtrlForma5A.Items[i]).Header = i + 1;
                Forma(i).txtNCircuito.Content = (i + 1).ToString();
            }
        }

        /// <summary>
        ///     Muestra el valor guardado en un combo cuya lista llena la fila al cargarse
        /// </summary>
        private static void Mostrar(ComboBox combo, string valor)
        {
            // An editable combo accepts Text that matches none of its items, which is needed
            // because the row's item list is not filled yet. IsReadOnly still keeps the user from
            // typing a free value.
            combo.IsEditable = true;
            combo.IsReadOnly = true;
            combo.Text = valor;
        }

        private void Main(object sender, RoutedEventArgs e)
        {
            // Builds one tab per saved circuit, in saved order. Only Lista5A[0] is read, so each
            // circuit must hold at least one Clase_5A or the indexer throws.
            foreach (var circuito in Persistencia.Circuitos5A)
            {
                var datos = circuito.Lista5A[0];
                var forma = CrearPestaña();

                //Primero el modo, luego la banda y al final los textos: sus SelectionChanged borran campos
                forma.cmbModoOperacion.Text = datos.ModoOperacion;
                // Leer applies the same "Símplex" test to read the band back, so a saved value
                // returns to the combo it came from.
                if (datos.ModoOperacion == "Símplex")
                    forma.cmbUhfVhf.Text = datos.BandaFrecuencia;
                else
                    forma.cmbBandaFrecuencias.Text = datos.BandaFrecuencia;
                forma.txtBandaTx.Text = datos.BandaTX;
                forma.txtBandaRx.Text = datos.BandaRx;
                forma.txtAnchuraBanda.Text = datos.AnchuraBanda;
                forma.txtPotenciaSalida.Text = datos.PotenciaSalida;
                forma.txtClaseEmision.Text = datos.ClaseEmision;
                forma.txtProvincia.Text = datos.Provincia;
                forma.txtCiudad.Text = datos.Ciudad;

                foreach (var repetidora in circuito.ListaRepetidoras5A)
                {
                    // The Ad, Sid, Tcs and Ean ids are kept in labels so Leer can save them
                    // unchanged. Eqp_id is not restored because Leer numbers it again.
                    var linea = new EstacionesRepetidoras5A
                    {
                        txtIndicativoRepetidoras = {Text = repetidora.IndicativoRepetidora},
                        txtACRepetidoras = {Text = repetidora.AcRepetidora},
                        lblAdId = {Content = repetidora.Ad_id},
                        lblSidId = {Content = repetidora.Sid_id},
                        lblTcsId = {Content = repetidora.Tcs_id},
                        lblEanId = {Content = repetidora.Ean_id},
                        txtAntenaAsociadaRepetidoras2 = {Text = repetidora.AntenaAsociadaRepetidora2},
                        txtAlturaEfectivaRepetidoras = {Text = repetidora.AlturaAntenaRepetidora}
                    };
                    Mostrar(linea.cmbEstructuraAsociadaRepetidoras, repetidora.EstructuraAsociadaRepetidora);
                    Mostrar(linea.cmbAntenaAsociadaRepetidoras, repetidora.AntenaAsociadaRepetidora1);
                    Mostrar(linea.cmbEquipoAsociadaRepetidoras, repetidora.EquipoUtilizadoRepetidora);
                    forma.stackPanelRepetidoras.Children.Add(linea);
                }
                foreach (var fija in circuito.ListaFijas5A)
                {
                    var linea = new EstacionesFijas5A
                    {
                        txtIndicativoFijas = {Text = fija.IndicativoFija},
                        txtACFijas = {Text = fija.AcFija},
                        lblAdId = {Content = fija.Ad_id},
                        lblSidId = {Content = fija.Sid_id},
                        lblTcsId = {Content = fija.Tcs_id},
                        lblEanId = {Content = fija.Ean_id},
                        txtAntenaAsociadaFijas2 = {Text = fija.AntenaAsociadaFija2}
                    };
                    Mostrar(linea.cmbEstructuraUtilizadaFijas, fija.EstructuraAsociadaFija);
                    Mostrar(linea.cmbAntenaUtilizadaFijas, fija.AntenaAsociadaFija1);
                    Mostrar(linea.cmbEquipoUtilizadoFijas, fija.EquipoUtilizadoFija);
                    forma.stackPanelFijas.Children.Add(linea);
                }
                foreach (var movil in circuito.ListaMoviles5A)
                {
                    // Mobile and portable rows restore only indicative, AC and equipment, which
                    // are the only fields Leer takes from them.
                    var linea = new EstacionesMoviles5A
                    {
                        txtIndicativoMoviles = {Text = movil.IndicativoMovil},
                        txtAC1Moviles = {Text = movil.AcMovil}
                    };
                    Mostrar(linea.cmbEquipoUtilizadoMoviles, movil.EquipoUtilizadoMovil);
                    forma.stackPanelMoviles.Children.Add(linea);
                }
                foreach (var portatil in circuito.ListaPortatiles5A)
                {
                    var linea = new EstacionesPortatiles5A
                    {
                        txtIndicativoPortatiles = {Text = portatil.IndicativoPortatil},
                        txtAC1portatiles = {Text = portatil.AcPortatil}
                    };
                    Mostrar(linea.cmbEquipoUtilizadoPortatiles, portatil.EquipoUtilizadoPortatil);
                    forma.stackPanelPortatiles.Children.Add(linea);
                }
                // Counts come from the saved lists, the same numbers Leer stores into Clase_5A
                // from the rows.
                forma.lblRepetidoras.Content = circuito.ListaRepetidoras5A.Count;
                forma.lblFijas.Content = circuito.ListaFijas5A.Count;
                forma.lblMoviles.Content = circuito.ListaMoviles5A.Count;
                forma.lblPortatiles.Content = circuito.ListaPortatiles5A.Count;
            }

            // Validar is offered only when something was saved. The && keeps Circuitos5A[0] from
            // being read on an empty list, and the lock state follows the first circuit's flag
            // alone.
            btnValidar.Visibility = Persistencia.Circuitos5A.Count != 0 ? Visibility.Visible : Visibility.Hidden;
            Bloquear(Persistencia.Circuitos5A.Count != 0 && Persistencia.Circuitos5A[0].Lista5A[0].Validar);
        }

        /// <summary>
        ///     Lee las pestañas: un Circuito5A por pestaña, con los Eqp_id de sus estaciones seguidos desde PrimerEqpId
        /// </summary>
        private List<Circuito5A> Leer()
        {
            var circuitos = new List<Circuito5A>();
            // One counter runs across all tabs: tab by tab, and within a tab through repeaters,
            // fixed, mobile, then portable stations. For example, tab 1 with 2 repeaters and 1
            // fixed station takes 10431 to 10433, and tab 2 starts at 10434. Adding, removing or
            // moving a station renumbers every station after it.
            var eqp = PrimerEqpId;
            for (int i = 0; i < tbCtrlForma5A.Items.Count; i++)
            {
                var forma = Forma(i);
                var circuito = new Circuito5A
                {
                    Lista5A = new List<Clase_5A>(),
                    ListaRepetidoras5A = new List<Repetidoras_5A>(),
                    ListaFijas5A = new List<Fijas_5A>(),
                    ListaMoviles5A = new List<Moviles_5A>(),
                    ListaPortatiles5A = new List<Portatiles_5A>()
                };
                // Each panel child is cast to the row type, so any other kind of child makes the
                // foreach throw InvalidCastException.
                foreach (EstacionesRepetidoras5A linea in forma.stackPanelRepetidoras.Children)
                {
                    circuito.ListaRepetidoras5A.Add(new Repetidoras_5A(linea.txtIndicativoRepetidoras.Text, linea.txtACRepetidoras.Text,
                        linea.cmbEstructuraAsociadaRepetidoras.Text, Convert.ToString(linea.lblAdId.Content), Convert.ToString(linea.lblSidId.Content),
                        Convert.ToString(linea.lblTcsId.Content), linea.cmbAntenaAsociadaRepetidoras.Text, Convert.ToString(linea.lblEanId.Content),
                        linea.txtAntenaAsociadaRepetidoras2.Text, linea.txtAlturaEfectivaRepetidoras.Text, linea.cmbEquipoAsociadaRepetidoras.Text,
                        (eqp++).ToString()));
                }
                foreach (EstacionesFijas5A linea in forma.stackPanelFijas.Children)
                {
                    circuito.ListaFijas5A.Add(new Fijas_5A(linea.txtIndicativoFijas.Text, linea.txtACFijas.Text,
                        linea.cmbEstructuraUtilizadaFijas.Text, Convert.ToString(linea.lblAdId.Content), Convert.ToString(linea.lblSidId.Content),
                        Convert.ToString(linea.lblTcsId.Content), linea.cmbAntenaUtilizadaFijas.Text, Convert.ToString(linea.lblEanId.Content),
                        linea.txtAntenaAsociadaFijas2.Text, linea.cmbEquipoUtilizadoFijas.Text, (eqp++).ToString()));
                }
                foreach (EstacionesMoviles5A linea in forma.stackPanelMoviles.Children)
                {
                    // The two empty strings fill Moviles_5A constructor slots that this form has
                    // no field for.
                    circuito.ListaMoviles5A.Add(new Moviles_5A(linea.txtIndicativoMoviles.Text, linea.txtAC1Moviles.Text, "", "",
                        linea.cmbEquipoUtilizadoMoviles.Text, (eqp++).ToString()));
                }
                foreach (EstacionesPortatiles5A linea in forma.stackPanelPortatiles.Children)
                {
                    circuito.ListaPortatiles5A.Add(new Portatiles_5A(linea.txtIndicativoPortatiles.Text, linea.txtAC1portatiles.Text,
                        linea.cmbEquipoUtilizadoPortatiles.Text, (eqp++).ToString()));
                }
                // The station counts are stored as text from the lists just built, so they always
                // match the rows read.
                circuito.Lista5A.Add(new Clase_5A(Convert.ToString(forma.txtNCircuito.Content), forma.cmbModoOperacion.Text,
                    forma.cmbModoOperacion.Text == "Símplex" ? forma.cmbUhfVhf.Text : forma.cmbBandaFrecuencias.Text,
                    forma.txtBandaTx.Text, forma.txtBandaRx.Text, forma.txtAnchuraBanda.Text, forma.txtPotenciaSalida.Text,
                    forma.txtClaseEmision.Text, forma.txtProvincia.Text, forma.txtCiudad.Text,
                    circuito.ListaRepetidoras5A.Count.ToString(), circuito.ListaFijas5A.Count.ToString(),
                    circuito.ListaMoviles5A.Count.ToString(), circuito.ListaPortatiles5A.Count.ToString()));
                circuitos.Add(circuito);
            }
            return circuitos;
        }

        /// <summary>
        ///     Metodo para guardar la información ingresada en las pestañas y Controles personalizados dentro de ellas
        /// </summary>
        private void Guarda()
        {
            var circuitos = Leer();
            // Clear followed by AddRange replaces the contents while keeping the same list object
            // in Persistencia.Circuitos5A.
            Persistencia.Circuitos5A.Clear();
            Persistencia.Circuitos5A.AddRange(circuitos);
        }

        /// <summary>
        ///     Los datos de las pestañas difieren de los guardados (la marca de validado no cuenta)
        /// </summary>
        private bool Comparar()
        {
            // Leer builds fresh objects with new Eqp_id values. Because the saved data also came
            // from Leer, those ids match unless stations were added, removed or reordered.
            return Texto(Leer()) != Texto(Persistencia.Circuitos5A);
        }

        /// <summary>
        ///     Los textos de cada lista de cada circuito, en orden (la marca de validado no es texto)
        /// </summary>
        private static string Texto(List<Circuito5A> circuitos)
        {
            // Only string properties are written, each followed by a tab, and each list starts
            // with a newline. So an empty list still holds its place, and a value shifted into a
            // neighbouring field changes the text. A null property appends nothing, so null and ""
            // compare equal. Both sides use the same types, so properties come out in the same
            // order.
            var texto = new StringBuilder();
            foreach (var circuito in circuitos)
            {
                foreach (var lista in new IEnumerable<object>[] {circuito.Lista5A, circuito.ListaRepetidoras5A, circuito.ListaFijas5A,
                    circuito.ListaMoviles5A, circuito.ListaPortatiles5A})
                {
                    texto.Append('\n');
                    foreach (var objeto in lista ?? new object[0])
                    {
                        foreach (var propiedad in objeto.GetType().GetProperties())
                        {
                            if (propiedad.PropertyType == typeof(string)) texto.Append(propiedad.GetValue(objeto, null)).Append('\t');
                        }
                    }
                }
            }
            return texto.ToString();
        }

        /// <summary>
        ///     Al intentar cerrar la ventana se pregunta si se desea guardar
        /// </summary>
        private void Cerrar(object sender, CancelEventArgs e)
        {
            // There is no prompt when the tabs match what is saved. Choosing No matches no case,
            // so the window closes without saving.
            if (!Comparar()) return;
            var respuesta = MessageBox.Show("El Formulario FO-DRE-05 debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.",
                "Formulario FO-DRE-05", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
            switch (respuesta)
            {
                case MessageBoxResult.Cancel:
                    e.Cancel = true;
                    break;
                case MessageBoxResult.Yes:
                    Guarda();
                    break;
            }
        }

        private void BtnGuardarClick(object sender, RoutedEventArgs e)
        {
            // Saving happens only on a real difference, but either way the button is disabled and
            // Validar is shown. ActivarGuardar enables it again once the tabs differ.
            if (Comparar())
            {
                Guarda();
                MessageBox.Show("Formulario FO-DRE-05 guardado", "Formulario FO-DRE-05",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            btnGuardar.IsEnabled = false;
            btnValidar.Visibility = Visibility.Visible;
        }

        /// <summary>
        ///     Desarma o activa los Formato5A y los botones según el formulario esté validado
        /// </summary>
        private void Bloquear(bool validado)
        {
            // Disabling each Formato5A disables every control inside it. The button text set below
            // is the state BtnValidarClick reads to choose between unlocking and validating.
            for (int i = 0; i < tbCtrlForma5A.Items.Count; i++)
            {
                Forma(i).IsEnabled = !validado;
            }
            btnValidar.Content = validado ? "Habilitar" : "Validar";
            btnNuevoForm5A.IsEnabled = !validado;
            btnEliminarForm5A.IsEnabled = !validado;
            btnGuardar.IsEnabled = !validado;
        }

        private static void Falta(List<string> faltan, string valor, string texto)
        {
            // Both null and empty count as missing; a value of only spaces does not.
            if (string.IsNullOrEmpty(valor)) faltan.Add(texto);
        }

        private void BtnValidarClick(object sender, RoutedEventArgs e)
        {
            // In the Habilitar state the flag is cleared on every saved circuit and the tabs are
            // unlocked, with no saving or checking.
            if (btnValidar.Content.ToString() == "Habilitar")
            {
                foreach (var circuito in Persistencia.Circuitos5A) circuito.Lista5A[0].Validar = false;
                Bloquear(false);
                return;
            }
            // Validation reads Persistencia, not the tabs, so it refuses when nothing is saved or
            // when the tabs hold unsaved changes.
            if (Persistencia.Circuitos5A.Count == 0 || Comparar())
            {
                MessageBox.Show("Por favor llene el Formulario FO-DRE-05; si ya lo hizo, asegúrese de guardarlo",
                    "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var faltan = new List<string>();
            for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
            {
                var circuito = Persistencia.Circuitos5A[i];
                var datos = circuito.Lista5A[0];
                // Messages name the circuit by position; for example, a missing city in the second
                // circuit reads "La ciudad del Circuito 2".
                var del = " del Circuito " + (i + 1);
                Falta(faltan, datos.ModoOperacion, "El modo de operación" + del);
                //MA-RU no tiene separación tx/rx
                if (Persistencia.Lista1A[0].TipoServicio != "MA-RU") Falta(faltan, datos.BandaFrecuencia, "La separación tx/rx" + del);
                Falta(faltan, datos.BandaTX, "La frecuencia Tx" + del);
                Falta(faltan, datos.BandaRx, "La frecuencia Rx" + del);
                Falta(faltan, datos.AnchuraBanda, "La anchura de banda" + del);
                Falta(faltan, datos.PotenciaSalida, "La potencia de salida" + del);
                Falta(faltan, datos.ClaseEmision, "La clase de emisión" + del);
                Falta(faltan, datos.Provincia, "La provincia" + del);
                Falta(faltan, datos.Ciudad, "La ciudad" + del);
                foreach (var repetidora in circuito.ListaRepetidoras5A)
                {
                    // Station messages add the station's indicative, as in "La antena asociada de
                    // <indicativo> del Circuito 1".
                    var de = " de " + repetidora.IndicativoRepetidora + del;
                    Falta(faltan, repetidora.EstructuraAsociadaRepetidora, "La estructura asociada" + de);
                    Falta(faltan, repetidora.AntenaAsociadaRepetidora1, "La antena asociada" + de);
                    Falta(faltan, repetidora.EquipoUtilizadoRepetidora, "El equipo utilizado" + de);
                }
                foreach (var fija in circuito.ListaFijas5A)
                {
                    var de = " de " + fija.IndicativoFija + del;
                    Falta(faltan, fija.EstructuraAsociadaFija, "La estructura asociada" + de);
                    Falta(faltan, fija.AntenaAsociadaFija1, "La antena asociada" + de);
                    Falta(faltan, fija.EquipoUtilizadoFija, "El equipo utilizado" + de);
                }
                foreach (var movil in circuito.ListaMoviles5A)
                    Falta(faltan, movil.EquipoUtilizadoMovil, "El equipo utilizado de " + movil.IndicativoMovil + del);
                foreach (var portatil in circuito.ListaPortatiles5A)
                    Falta(faltan, portatil.EquipoUtilizadoPortatil, "El equipo utilizado de " + portatil.IndicativoPortatil + del);
            }

            // Missing fields from all circuits are gathered first and shown in one message. The
            // flag is set only when none is missing.
            if (faltan.Count == 0)
            {
                // Setting the flag does not make Comparar report a change, since Texto skips
                // properties that are not strings.
                foreach (var circuito in Persistencia.Circuitos5A) circuito.Lista5A[0].Validar = true;
                Bloquear(true);
                MessageBox.Show("Formulario FO-DRE-05 validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el icono de cerrar.",
                    "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Por favor ingrese:" + Environment.NewLine + string.Join(Environment.NewLine, faltan) + Environment.NewLine +
                    "Si ya lo hizo asegúrese de haber guardado el Formulario", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ActivarGuardar(object sender, MouseEventArgs e)
        {
            // This only ever enables Guardar, as soon as the tabs differ from what is saved.
            // BtnGuardarClick is what disables it again.
            if (Comparar())
            {
                btnGuardar.IsEnabled = true;
            }
        }
    }
}
