/*
 * A user control that only loads its markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace WindStylePlayer
{
	public partial class BtnPause : UserControl
	{
        public BtnPause()
		{
			InitializeComponent();
		}
	}
}
