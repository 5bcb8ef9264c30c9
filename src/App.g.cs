using System;
using System.Windows;

namespace WindStylePlayer
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/WindStylePlayer;component/App.xaml", UriKind.Relative));
        }
    }
}
