// Stand-in for the XAML behaviors library: maps its XAML namespace to the CLR namespaces here.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors.Core")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/xaml/behaviors", "i")]
