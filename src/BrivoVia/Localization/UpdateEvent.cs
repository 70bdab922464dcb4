/*
 * Names four update triggers: a property change and Unity's Update, LateUpdate and FixedUpdate.
 */
namespace BrivoVia.Localization
{
    public enum UpdateEvent
    {
        PropertyChanged,
        Update,
        LateUpdate,
        FixedUpdate
    }
}
