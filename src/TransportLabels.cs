/// <summary>
/// Holds a constant label for direct transport.
/// </summary>
internal class TransportLabels
{
    internal const string DirectTransportLabel = "(Direct) Transport";
}
