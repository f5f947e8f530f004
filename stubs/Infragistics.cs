// Stand-in for Infragistics' WinForms controls, which can't be had here. KeySignature.cs imports
// these namespaces and calls none of their members, so each is declared and holds nothing.
namespace Infragistics.Win { }
namespace Infragistics.Win.UltraWinGrid { }
namespace Infragistics.Win.UltraWinTabControl { }
