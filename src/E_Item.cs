/// <summary>
/// The tradeable item kinds, and whether an item's price holds, rises or falls.
/// </summary>
public enum ItemName
{ 
    BTC,
    Car,
    Domain,
    Goal,
    Jade,
    Phone,
    Seeds,
    White
}

public enum priceState
{ 
    perform,
    growth,
    reduce
}
