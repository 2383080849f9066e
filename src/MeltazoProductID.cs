namespace Meltazo
{
    /// <summary>
    /// The products that ProductInfo maps its product GUIDs to.
    /// </summary>
    public enum MeltazoProductID
    {
        MORB,
        Saturn,
        SaturnSBX,
        Mercury,
        SBReconi,
        SBReconiSBX,
        Mars,
        Ironman,
        IronmanSBX,
        SW20,
        Zeta,
        U2,
        Uoke,
        C4,
        ESeries,
        RSeries,
        Ace,
        Apollo8,
        Apollo18,
        Apollo28,
        Meltazo
    }
}
