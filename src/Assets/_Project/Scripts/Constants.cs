/*
 * Shared string constants: the backend API base address, the full-version product id, license
 * keys, scene names and PlayerPrefs keys. Keeping them in one place means a rename is one edit. A
 * changed value must still match what it names, such as a scene in the build or a key already
 * saved on a device. ShootController.Start reads the ShootSettings key as an int and casts it to
 * ShootSetting.
 */
namespace Assets._Project.Scripts
{
    public static class Constants
    {
        public const string BackendApiUrl = "http://backend.example/api/v2";
        public const string FullVersionProductId = "vradventure_full_version";
        public const string LicenseCheckedDateTill = "LicenseCheckedDateTill";
        public const string LicenseChecked = "LicenseChecked";
        public const string LicenseCheckedHashAdd = "LICENSE_HASH_SALT_PLACEHOLDER";
        public const string FinalBattleStarted = "FinalBattleStarted";
        public const string FinalBattleEnded = "FinalBattleEnded";
        
        public const string MenuSceneName = "Menu";
        public const string Level1SceneName = "Level_1";
        public const string CharacterSelection = "CharacterSelection";
        public const string SettingsSceneName = "Settings";
        public const string PurchaseSceneName = "Purchase";
        public const string SuccessPurchaseSceneName = "SuccessPurchase";
        
        // player preferences
        public const string ShootSettings = "ShootSettings";
        public const string WalkSettings = "WalkSettings";
        public const string ChosenCharacterClass = "ChosenCharacterClass";
    }    
}
