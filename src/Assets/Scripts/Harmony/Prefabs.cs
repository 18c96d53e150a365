/*
 * Holds inspector-assigned prefab references on one scene component and exposes each through a
 * static property, so any script can reach a prefab without a reference to this component. The
 * constructor stores the object in a static field, and every getter reads through that field at
 * call time. A Prefabs component therefore has to be constructed before any getter runs. Each
 * getter returns only what was assigned to its matching serialized field.
 */
using UnityEngine;

namespace Harmony
{
    public class Prefabs : MonoBehaviour
    {
        /// <summary>
        /// Runs when Unity creates the component, including when a scene or prefab containing it
        /// loads, which is earlier than Awake. Each construction overwrites the static field, so
        /// the most recently constructed Prefabs is the one every getter reads.
        /// </summary>
        public Prefabs()
        {
            instance = this;
        }

        /// <summary>
        /// Null until the first construction, so a getter called before then throws
        /// NullReferenceException rather than returning null. If that component is later destroyed,
        /// the field still points at it and getters keep reading its assigned fields.
        /// </summary>
        private static Prefabs instance;
        /// <summary>
        /// Each field is private but serialized, so it is set in the inspector on the object or
        /// prefab carrying this component. Unity matches saved values by field name. Renaming one
        /// without FormerlySerializedAs loses its assignment, and its getter then returns null.
        /// </summary>
        [SerializeField] private GameObject BluePortalPrefab;
        [SerializeField] private GameObject UpPlatformPrefab;
        [SerializeField] private GameObject ForestPalettePrefab;
        [SerializeField] private GameObject SpikePrefab;
        [SerializeField] private GameObject PlayerInputManagerPrefab;
        [SerializeField] private GameObject CavePrefab;
        [SerializeField] private GameObject WaterLevelUIPrefab;
        [SerializeField] private GameObject ForestGrassRulePalettePrefab;
        [SerializeField] private GameObject GravityLevelUIPrefab;
        [SerializeField] private GameObject AudioManagerPrefab;
        [SerializeField] private GameObject FireBallPrefab;
        [SerializeField] private GameObject MovingPartUpPrefab;
        [SerializeField] private GameObject AnvilPrefab;
        [SerializeField] private GameObject WolfPrefab;
        [SerializeField] private GameObject RedPortalPrefab;
        [SerializeField] private GameObject CameraEdgePrefab;
        [SerializeField] private GameObject LoadingScreenPrefab;
        [SerializeField] private GameObject BushesPrefab;
        [SerializeField] private GameObject RockSpikePrefab;
        [SerializeField] private GameObject LavaAnimatedPrefab;
        [SerializeField] private GameObject BeeNestPrefab;
        [SerializeField] private GameObject ForestNewPalettePrefab;
        [SerializeField] private GameObject SpringPrefab;
        /// <summary>
        /// This lowercase name, like movingPartPrefab and elevatorPrefab, carries into the public
        /// getter, so callers write swing, movingPart and elevator.
        /// </summary>
        [SerializeField] private GameObject swingPrefab;
        [SerializeField] private GameObject MossParameterPrefab;
        [SerializeField] private GameObject LevelEndPrefab;
        [SerializeField] private GameObject TorchLightPrefab;
        [SerializeField] private GameObject SpawnerPrefab;
        /// <summary>
        /// Field order does not matter for lookup; each getter is bound to its field by name, not
        /// by position.
        /// </summary>
        [SerializeField] private GameObject MinecartPrefab;
        [SerializeField] private GameObject WaterAnimatedPrefab;
        [SerializeField] private GameObject TimmyPrefab;
        [SerializeField] private GameObject OrangePortalPrefab;
        [SerializeField] private GameObject MovingPartDownPrefab;
        [SerializeField] private GameObject LadderUpPrefab;
        [SerializeField] private GameObject ShallowWaterPrefab;
        [SerializeField] private GameObject StickPrefab;
        /// <summary>
        /// FloorPrefab and its Floor getter are separate from Layers.Floor, which is a layer mask
        /// rather than an object.
        /// </summary>
        [SerializeField] private GameObject FloorPrefab;
        [SerializeField] private GameObject LavaPrefab;
        [SerializeField] private GameObject CaveSpikePrefab;
        [SerializeField] private GameObject UndergroundPalettePrefab;
        [SerializeField] private GameObject RetractablePlatformPrefab;
        [SerializeField] private GameObject ShroomPrefab;
        [SerializeField] private GameObject GreenPortalPrefab;
        [SerializeField] private GameObject MovingVerticalPlatformPrefab;
        [SerializeField] private GameObject LadderDownPrefab;
        [SerializeField] private GameObject DeepWaterPrefab;
        [SerializeField] private GameObject CameraPrefab;
        [SerializeField] private GameObject DownPlatformPrefab;
        [SerializeField] private GameObject MossPrefab;
        [SerializeField] private GameObject CratePrefab;
        [SerializeField] private GameObject BoxPrefab;
        [SerializeField] private GameObject RockPrefab;
        [SerializeField] private GameObject movingPartPrefab;
        [SerializeField] private GameObject WheelbarrowPrefab;
        [SerializeField] private GameObject CampFirePrefab;
        [SerializeField] private GameObject elevatorPrefab;
        [SerializeField] private GameObject BeartrapPrefab;

        /// <summary>
        /// Each property reads the current instance's field on every call instead of caching it.
        /// Constructing a new Prefabs or reassigning a field changes what later calls return.
        /// Adding a prefab means adding both a serialized field above and a getter here, then
        /// assigning it in the inspector.
        /// </summary>
        public static GameObject BluePortal => instance.BluePortalPrefab;
        public static GameObject UpPlatform => instance.UpPlatformPrefab;
        public static GameObject ForestPalette => instance.ForestPalettePrefab;
        public static GameObject Spike => instance.SpikePrefab;
        public static GameObject PlayerInputManager => instance.PlayerInputManagerPrefab;
        public static GameObject Cave => instance.CavePrefab;
        public static GameObject WaterLevelUI => instance.WaterLevelUIPrefab;
        public static GameObject ForestGrassRulePalette => instance.ForestGrassRulePalettePrefab;
        public static GameObject GravityLevelUI => instance.GravityLevelUIPrefab;
        public static GameObject AudioManager => instance.AudioManagerPrefab;
        public static GameObject FireBall => instance.FireBallPrefab;
        public static GameObject MovingPartUp => instance.MovingPartUpPrefab;
        public static GameObject Anvil => instance.AnvilPrefab;
        public static GameObject Wolf => instance.WolfPrefab;
        public static GameObject RedPortal => instance.RedPortalPrefab;
        public static GameObject CameraEdge => instance.CameraEdgePrefab;
        public static GameObject LoadingScreen => instance.LoadingScreenPrefab;
        public static GameObject Bushes => instance.BushesPrefab;
        public static GameObject RockSpike => instance.RockSpikePrefab;
        public static GameObject LavaAnimated => instance.LavaAnimatedPrefab;
        public static GameObject BeeNest => instance.BeeNestPrefab;
        public static GameObject ForestNewPalette => instance.ForestNewPalettePrefab;
        public static GameObject Spring => instance.SpringPrefab;
        public static GameObject swing => instance.swingPrefab;
        public static GameObject MossParameter => instance.MossParameterPrefab;
        public static GameObject LevelEnd => instance.LevelEndPrefab;
        public static GameObject TorchLight => instance.TorchLightPrefab;
        public static GameObject Spawner => instance.SpawnerPrefab;
        public static GameObject Minecart => instance.MinecartPrefab;
        public static GameObject WaterAnimated => instance.WaterAnimatedPrefab;
        public static GameObject Timmy => instance.TimmyPrefab;
        public static GameObject OrangePortal => instance.OrangePortalPrefab;
        public static GameObject MovingPartDown => instance.MovingPartDownPrefab;
        public static GameObject LadderUp => instance.LadderUpPrefab;
        public static GameObject ShallowWater => instance.ShallowWaterPrefab;
        public static GameObject Stick => instance.StickPrefab;
        public static GameObject Floor => instance.FloorPrefab;
        public static GameObject Lava => instance.LavaPrefab;
        public static GameObject CaveSpike => instance.CaveSpikePrefab;
        public static GameObject UndergroundPalette => instance.UndergroundPalettePrefab;
        public static GameObject RetractablePlatform => instance.RetractablePlatformPrefab;
        public static GameObject Shroom => instance.ShroomPrefab;
        public static GameObject GreenPortal => instance.GreenPortalPrefab;
        public static GameObject MovingVerticalPlatform => instance.MovingVerticalPlatformPrefab;
        public static GameObject LadderDown => instance.LadderDownPrefab;
        public static GameObject DeepWater => instance.DeepWaterPrefab;
        /// <summary>
        /// Inside Prefabs this property hides the UnityEngine.Camera type name, so code added to
        /// this class must write UnityEngine.Camera to reach the component type.
        /// </summary>
        public static GameObject Camera => instance.CameraPrefab;
        public static GameObject DownPlatform => instance.DownPlatformPrefab;
        public static GameObject Moss => instance.MossPrefab;
        public static GameObject Crate => instance.CratePrefab;
        public static GameObject Box => instance.BoxPrefab;
        public static GameObject Rock => instance.RockPrefab;
        public static GameObject movingPart => instance.movingPartPrefab;
        public static GameObject Wheelbarrow => instance.WheelbarrowPrefab;
        public static GameObject CampFire => instance.CampFirePrefab;
        public static GameObject elevator => instance.elevatorPrefab;
        /// <summary>
        /// Like every getter, this returns null rather than throwing when its field is unassigned,
        /// and passing that null to Object.Instantiate throws.
        /// </summary>
        public static GameObject Beartrap => instance.BeartrapPrefab;
    }
}
