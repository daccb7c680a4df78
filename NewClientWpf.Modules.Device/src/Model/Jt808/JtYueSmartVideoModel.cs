/*
 * Holds one integer Version value, written through the inherited Set helper.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
	public class JtYueSmartVideoModel : ObservableBase
	{
		private int _version;

		public int Version
		{
			get => _version;
			set => Set(() => Version, ref _version, value);
		}


	}
}
