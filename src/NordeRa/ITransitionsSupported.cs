/*
 * Exposes which transition a page wants for pushes and for pops.
 */
namespace NordeRa
{
    public interface ITransitionsSupported
    {
        TransitionType PushTransitionType { get; }
        TransitionType PopTransitionType { get; }
    }
}
