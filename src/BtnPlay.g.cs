using System;
using System.Windows;

namespace WindStylePlayer
{
    public partial class BtnPlay
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/WindStylePlayer;component/BtnPlay.xaml", UriKind.Relative));
        }
    }
}
