// Stand-in for the billing plugin's product list.
namespace Allerio
{
	public static class IAPData
	{
		public enum PAY { GEM_1, GEM_3, GEM_10, GEM_50, GEM_100 }
	}
}
