/// <summary>
/// The life-cycle stages of an industry, and the five industry kinds.
/// </summary>
public enum IndustryState
{
    create,
    freeze,
    open,
    close
}

public enum IndustryName
{ 
    Game,
    Estate,
    Elec,
    Online,
    Drink
}
