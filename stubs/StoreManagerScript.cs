// Stand-in for the store (billing) script: nothing is bought, so both flags answer unpaid.
public class StoreManagerScript
{
	public static bool isRemoveAds, isInterestialAds;
}
