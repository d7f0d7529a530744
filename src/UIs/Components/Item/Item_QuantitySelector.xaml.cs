/*
 * A counter control whose Quantity starts at 1. The increment button raises it by one with no
 * upper bound. The decrement button lowers it by one but stops at 1.
 */
namespace EVTELIN.UIs.Components.Item
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Item_QuantitySelector.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Item_QuantitySelector : UserControl
    {
        public static readonly DependencyProperty QuantityProperty =
            DependencyProperty.Register("Quantity", typeof(int), typeof(Item_QuantitySelector), new PropertyMetadata(1));
        public int Quantity
        {
            get { return (int)GetValue(QuantityProperty); }
            set { SetValue(QuantityProperty, value); }
        }

        public Item_QuantitySelector()
        {
            InitializeComponent();
        }

        private void Increment_Click(object sender, RoutedEventArgs e)
        {
            this.Quantity++;
        }

        private void Decrement_Click(object sender, RoutedEventArgs e)
        {
            // The floor at 1 exists only in this handler. If a binding sets Quantity to 0 or less,
            // the check fails and the value stays as it is; for example, 0 stays 0.
            if (this.Quantity > 1)
                this.Quantity--;
        }
    }
}
