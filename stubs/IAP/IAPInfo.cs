// Stand-in for the in-app billing plug-in (IAP.IAPInfo, IAP.IAPDetails): what the store says about a product.
namespace IAP
{
	/// <summary>
	/// The store's entry for one product.
	/// </summary>
	public class IAPInfo
	{
		public IAPDetails Details;
	}

	/// <summary>
	/// The product's details as the store lists them.
	/// </summary>
	public class IAPDetails
	{
		/// <summary>
		/// The price as the store displays it, currency included.
		/// </summary>
		public string Price;
	}
}
