/*
 * Declares the catalogue the Soomla store is set up from: two virtual currencies, four sleighs
 * paid in candy canes, and currency packs. Most packs are bought with real money through the
 * market; each single-unit pack costs one unit of the currency it gives.
 */
using Soomla.Store;

/// <summary>
/// The store's catalogue: candy canes and cookies, their packs, and the sleighs priced in candy
/// canes under the ids of their tags.
/// </summary>
public class Ingame_store_assets : IStoreAssets
{
    /// <summary>
    /// The third argument is the item id that the packs and sleigh prices below refer to by string,
    /// so renaming it means changing those strings too.
    /// </summary>
    public static VirtualCurrency CANDYCANE = new VirtualCurrency("Candy canes", "", "currency_candycane");
    public static VirtualCurrency COOKIE = new VirtualCurrency("Cookies", "", "currency_cookie");

    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[] { CANDYCANE, COOKIE };
    }

    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[]
        {
            Sleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1, 0),
            Sleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_2, 500),
            Sleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_3, 1500),
            Sleigh(Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_4, 3000)
        };
    }

    /// <summary>
    /// The description is the price text the shop shows.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[]
        {
            new VirtualCurrencyPack("Candy cane", "", "candycane_single", 1, "currency_candycane", new PurchaseWithVirtualItem("currency_candycane", 1)),
            new VirtualCurrencyPack("Cookie", "", "cookie_single", 1, "currency_cookie", new PurchaseWithVirtualItem("currency_cookie", 1)),
            new VirtualCurrencyPack("5000 candy canes", "$4.99", "candycane_5000", 5000, "currency_candycane", new PurchaseWithMarket("candycane_5000", 4.99)),
            new VirtualCurrencyPack("1000 candy canes", "$1.99", "candycane_1000", 1000, "currency_candycane", new PurchaseWithMarket("candycane_1000", 1.99)),
            new VirtualCurrencyPack("10 cookies", "$0.99", "cookie_10", 10, "currency_cookie", new PurchaseWithMarket("cookie_10", 0.99)),
            new VirtualCurrencyPack("50 cookies", "$2.99", "cookie_50", 50, "currency_cookie", new PurchaseWithMarket("cookie_50", 2.99))
        };
    }

    /// <summary>
    /// The tag's name serves as both the good's name and its item id, so a lookup by tag.ToString()
    /// finds it. The first sleigh costs 0 candy canes.
    /// </summary>
    private static VirtualGood Sleigh(Ingame_santa_obj.SantaTags Ptag, int Pprice)
    {
        return new VirtualGood(Ptag.ToString(), "", Ptag.ToString(), new PurchaseWithVirtualItem("currency_candycane", Pprice));
    }
}
