// Stand-in for the DevExpress v10.1 data assembly: the selection event of the editor's grids.
using System;

namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
    }
}
