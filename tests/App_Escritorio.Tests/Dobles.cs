// Test doubles for the two WPF dialogs that the linked logic files call (System.Windows.MessageBox,
// Microsoft.Win32.SaveFileDialog): they do not exist on net10.0 off Windows.
using System.Collections.Generic;

namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        /// <summary>Every text shown, in order.</summary>
        public static readonly List<string> Textos = new List<string>();

        /// <summary>What the next Show answers.</summary>
        public static MessageBoxResult Respuesta = MessageBoxResult.OK;

        public static MessageBoxResult Show(string texto)
        {
            Textos.Add(texto);
            return Respuesta;
        }
    }
}

namespace Microsoft.Win32
{
    public class SaveFileDialog
    {
        /// <summary>The path the test chose; null cancels the dialog.</summary>
        public static string Ruta;

        public string FileName { get; set; }
        public string DefaultExt { get; set; }
        public string Filter { get; set; }

        public bool? ShowDialog()
        {
            if (Ruta == null) return false;
            FileName = Ruta;
            return true;
        }
    }
}
