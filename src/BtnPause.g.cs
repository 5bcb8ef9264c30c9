using System;
using System.Windows;

namespace WindStylePlayer
{
    public partial class BtnPause
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/WindStylePlayer;component/BtnPause.xaml", UriKind.Relative));
        }
    }
}
