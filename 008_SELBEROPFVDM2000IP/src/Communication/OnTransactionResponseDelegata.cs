namespace SELBERO.PF.VDM2000IP.Communication
{
    /// <summary>
    /// Handlers receive the protocol-layer transaction info and return nothing to the caller.
    /// </summary>
    public delegate void OnTransactionResponseDelegate(SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo data);
}
