using System.Diagnostics.Contracts;
using System.Xml.Schema;

namespace Library11x11
{
	public partial class Generator
	{
	}
}
