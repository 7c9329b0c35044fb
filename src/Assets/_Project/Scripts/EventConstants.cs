/*
 * Event names passed to EventsChannel.General. SorceressShootController subscribes to the three
 * element-picked names to swap its projectile and sound, so publisher and subscriber must use the
 * same string.
 */
namespace Assets._Project.Scripts
{
    public static class EventConstants
    {
        public const string PurchaseSuccess = "PurchaseSuccess";
        public const string PurchaseFailed = "PurchaseFailed";
        public const string PurchaseInitialized = "PurchaseInitialized";
        public const string ColdElementPicked = "ColdElementPicked";
        public const string FireElementPicked = "FireElementPicked";
        public const string PoisonElementPicked = "PoisonElementPicked";
        public const string PlayerModelInitialized = "PlayerModelInitialized";
    }
}
