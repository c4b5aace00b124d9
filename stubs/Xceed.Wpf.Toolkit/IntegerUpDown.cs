/*
 * Stand-in for Xceed's IntegerUpDown (package Extended.Wpf.Toolkit, not served here): a small
 * working numeric up/down box with only what the program uses: Value (int?), Minimum, Maximum
 * and Text. Typed text and the two buttons keep Value within Minimum..Maximum; empty text is null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// This stub is a DockPanel holding a TextBox and two RepeatButtons, unlike Xceed's
    /// IntegerUpDown, which is a templated Control.
    /// </summary>
    public class IntegerUpDown : DockPanel
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((IntegerUpDown)d).MostrarValor(), (d, v) => ((IntegerUpDown)d).Limitar((int?)v)));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(int), typeof(IntegerUpDown),
            new PropertyMetadata(int.MinValue, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(int), typeof(IntegerUpDown),
            new PropertyMetadata(int.MaxValue, (d, e) => d.CoerceValue(ValueProperty)));

        private readonly TextBox _texto = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        public IntegerUpDown()
        {
            var botones = new UniformGrid { Rows = 2, Width = 16 };
            var subir = new RepeatButton { Content = "▲", FontSize = 6 };
            var bajar = new RepeatButton { Content = "▼", FontSize = 6 };
            // Each click here steps by exactly 1, while Xceed's IntegerUpDown steps by its
            // Increment property, which this stub lacks.
            subir.Click += (s, e) => Value = Value.HasValue ? Value + 1 : Minimum > 0 ? Minimum : 0;
            bajar.Click += (s, e) => Value = Value.HasValue ? Value - 1 : Minimum > 0 ? Minimum : 0;
            botones.Children.Add(subir);
            botones.Children.Add(bajar);
            SetDock(botones, Dock.Right);
            Children.Add(botones);
            Children.Add(_texto);
            _texto.LostFocus += (s, e) => Text = _texto.Text;
        }

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>The shown text; setting it parses a whole number, and anything else empties Value.</summary>
        public string Text
        {
            get { return _texto.Text; }
            set
            {
                int numero;
                Value = int.TryParse(value, out numero) ? numero : (int?)null;
                MostrarValor();
            }
        }

        private object Limitar(int? valor)
        {
            if (!valor.HasValue) return null;
            if (valor.Value < Minimum) return Minimum;
            if (valor.Value > Maximum) return Maximum;
            return valor;
        }

        private void MostrarValor()
        {
            _texto.Text = Value.HasValue ? Value.Value.ToString() : string.Empty;
        }
    }
}
