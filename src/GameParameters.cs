/*
 * Holds fixed tuning numbers for camera zooms, item insertion, machine doors and creature motion
 * as constants, plus name-keyed lookup tables built once in a lazily created single instance.
 * GetGameParameters creates that instance on its first call, and the private constructor fills one
 * dictionary with 32 CreatureStats rows and another with 16 ItemStats rows. Callers then fetch a
 * row by its exact string key through GetCreature or GetItem, which return the objects stored in
 * the tables. The constants need no instance and can be read as GameParameters.NAME at any time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameParameters {
	//camera properties
	public const float REAL_CAMERA_SIZE = 3.835f;
	public const float INIT_CAMERA_SIZE = 3.88f;
	public const float IN_APP_CAMERA_SIZE = 3.5f;
	public const float IN_APP_CAMERA_Y_VALUE = 1.13f;
	public const float ZOOM_OUT_RATIO = 1.2f;
	public const float ZOOM_OUT_TIME = 2.5f;
	public const float ZOOM_OUT_Y_VALUE = -0.4f;
	public const float ZOOM_IN_TIME = 2.0f;
	public const float ZOOM_IN_Y_VALUE = 0.1375f;

	//Item properties
	public const float X_ADDITIONAL_POS_FOR_ITEM_SETS = 6.0f;
	public const float TIME_FOR_INSERT_THE_ITEM_TO_THE_MACHINE = 1.2f;

	//Machine properties
	public const float LEFT_DOOR_OPENING_X_POS = -4.46f;
	public const float RIGHT_DOOR_OPENING_X_POS = 1.76f;
	public const float TIME_TO_OPEN_DOORS = 1.5f;
	public const float TIME_TO_CLOSE_DOORS = 0.8f;
	public const float TIME_FOR_THE_CREATURE_TO_LEAVE_THE_MACHINE = 3.0f;
	
	//Creature properties
	public const float CREATURE_SCALE_VALUE = 1.7f;
	public const float CREATURE_SCALE_TWEEN_TIME = 0.7f;
	public const float CREATURE_SHADOW_APPEAR_TIME = 0.5f;
	public const int CREATURE_OUT_GAF_LAYER_VALUE = 25;
	public const int CREATURE_IN_GAF_LAYER_VALUE = 11;
	
	/// <summary>
	/// Default jump force range for a creature leaving the machine.
	/// </summary>
	public const float CREATURE_JUMP_FROM_MACHINE_MIN_VALUE = 1200.0f;
	/// <summary>
	/// Most creature rows pass these two constants, so editing them changes those rows; eight rows
	/// (BeeAccordion, BeeIcecream, BeeRainbow, ButterflyRocket, ButterflyIcecream,
	/// ButterflyRainbow, OctopusRainbow and WhaleRainbow) pass literal numbers instead and keep
	/// their own values.
	/// </summary>
	public const float CREATURE_JUMP_FROM_MACHINE_MAX_VALUE = 1800.0f;

	public const float CREATURE_TARGET_Y_VALUE_FOR_RETURNING_TO_MACHINE = -1.7f;
	public const float CREATURE_ANIMATE_IN_TIME = 1.0f;
	public const float CREATURE_SHADOW_DISAPPEAR_TIME = 0.6f;
	public const float CREATURE_SPIN_Z_AMOUNT = 40.0f;
	public const float CREATURE_SPIN_TIME = 6.0f;

	/// <summary>
	/// The creature table does not reference these play-mode ranges: rows such as RabbitGuitar
	/// write 1000, 1400, 300 and 600 as literals, so changing the constants here does not update
	/// any row.
	/// </summary>
	public const float CREATURE_JUMP_PLAY_MODE_MIN_VALUE = 1000.0f;
	public const float CREATURE_JUMP_PLAY_MODE_MAX_VALUE = 1400.0f;
	public const float CREATURE_JUMP_PLAY_MODE_DIRECTION_MIN_VALUE = 300.0f;
	public const float CREATURE_JUMP_PLAY_MODE_DIRECTION_MAX_VALUE = 600.0f;

	/// <summary>
	/// Symmetric bounds around x = 0, with +2.0 on the right and -2.0 on the left.
	/// </summary>
	public const float CREATURE_RIGHT_X_MAX_SCREEN_VALUE = 2.0f;
	public const float CREATURE_LEFT_X_MAX_SCREEN_VALUE = -2.0f;

	public const float CREATURE_INIT_X_VALUE = 1.0f;
	public const float CREATURE_INIT_Y_VALUE = 1.0f;

	//Singleton
	public static GameParameters instance = null;

	//dictionaries
	private Dictionary<string, CreatureStats> creaturesDict;
	/// <summary>
	/// Both tables use the default string comparer, so keys are exact and case-sensitive; each
	/// creature key joins an item key with a positive xPosInMachine to one with a negative value,
	/// e.g. "Sheep" and "Bulb" give "SheepBulb".
	/// </summary>
	private Dictionary<string, ItemStats> itemsDict;

	//constructor
	private GameParameters() {
		// Dictionary.Add throws ArgumentException on a repeated key, so adding a duplicate row
		// below makes the constructor, and with it the first GetGameParameters call, fail.
		creaturesDict = new Dictionary<string, CreatureStats>();
		itemsDict = new Dictionary<string, ItemStats>();

		//add all creatures stats
		creaturesDict.Add("SheepBulb", new CreatureStats(
			2.0f,
			1.3f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			400.0f, 
			700.0f,
			1.0f,
			-0.9f,
			0.0f,
			1.0f
			));

		// Arguments are positional in CreatureStats field order: out, in and spin sizes;
		// jump-from-machine min and max; normal jump min and max; jump direction min and max;
		// gravity scale; locked y; locked x; locked scale. All are float, so a swapped pair still
		// compiles without any error.
		creaturesDict.Add("SheepWatermelon", new CreatureStats(
			2.2f,
			1.4f,
			1.3f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1100.0f, 
			1500.0f, 
			350.0f, 
			650.0f,
			1.0f,
			-0.9f,
			0.0f,
			1.0f));

		// The normal jump min and max are both 1600 here, so that range holds a single value.
		creaturesDict.Add("SheepGuitar", new CreatureStats(
			2.0f,
			1.2f,
			1.3f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1600.0f, 
			1600.0f, 
			400.0f, 
			700.0f,
			1.0f,
			-0.9f,
			0.0f,
			1.0f));

		creaturesDict.Add("SheepUmbrella", new CreatureStats(
			2.0f,
			1.2f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1300.0f, 
			1700.0f, 
			350.0f, 
			650.0f,
			1.0f,
			-0.9f,
			0.0f,
			1.0f));

		creaturesDict.Add("RabbitBulb", new CreatureStats(
			1.7f,
			1.1f,
			0.9f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1300.0f, 
			1700.0f, 
			350.0f, 
			650.0f,
			1.0f,
			-0.9f,
			0.0f,
			1.0f));

		creaturesDict.Add("RabbitWatermelon", new CreatureStats(
			1.7f,
			1.2f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1400.0f, 
			1800.0f, 
			400.0f, 
			700.0f, 
			1.0f,
			-0.9f,
			0.0f,
			1.0f));

		creaturesDict.Add("RabbitGuitar", new CreatureStats(
			1.7f,
			1.1f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f,
			1.0f,
			-0.9f,
			0.0f,
			1.0f));

		creaturesDict.Add("RabbitUmbrella", new CreatureStats(
			2.0f,
			1.0f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f, 
			0.6f, 
			-0.9f,
			0.0f,
			1.0f));

		creaturesDict.Add("SnailBulb", new CreatureStats(
			1.5f,
			1.0f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f,
			1.0f,
			-0.9f,
			0.84f,
			1.2f));

		creaturesDict.Add("SnailWatermelon", new CreatureStats(
			1.5f,
			1.0f,
			1.1f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f, 
			1.0f,
			-0.9f,
			0.0f,
			1.2f));

		// Most earlier rows lock at y -0.9 and x 0.0, while this one uses -1.33 and 0.33.
		creaturesDict.Add("SnailGuitar", new CreatureStats(
			1.6f,
			1.1f,
			0.9f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f,
			1.0f,
			-1.33f,
			0.33f,
			1.0f
			));

		creaturesDict.Add("SnailUmbrella", new CreatureStats(
			2.0f,
			1.0f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f,
			0.8f,
			-0.9f,
			-0.15f,
			1.1f
			));

		creaturesDict.Add("ElephantBulb", new CreatureStats(
			1.8f,
			1.2f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f, 
			1.0f, 
			-1.47f,
			0.85f,
			1.2f
			));

		// Its normal jump max of 2000 is the largest in the table, and its direction range of 100
		// to 200 ties for the smallest.
		creaturesDict.Add("ElephantWatermelon", new CreatureStats(
			1.6f,
			1.0f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1400.0f, 
			2000.0f, 
			100.0f, 
			200.0f, 
			1.0f, 
			-1.14f,
			0.8f,
			1.0f
			));

		creaturesDict.Add("ElephantGuitar", new CreatureStats(
			1.8f,
			1.2f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			800.0f, 
			1200.0f, 
			200.0f, 
			400.0f, 
			1.0f, 
			-0.97f,
			0.8f,
			1.0f
			));

		creaturesDict.Add("ElephantUmbrella", new CreatureStats(
			1.8f,
			1.3f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f, 
			0.6f, 
			-0.9f,
			0.19f,
			1.0f
			));

		creaturesDict.Add("BeeAccordion", new CreatureStats(
			1.7f,
			1.0f,
			1.0f,
			800.0f, 
			1000.0f, 
			800.0f, 
			1200.0f, 
			200.0f, 
			400.0f, 
			0.3f, 
			-1.97f,
			0.0f,
			1.0f
			));

		creaturesDict.Add("BeeRocket", new CreatureStats(
			1.8f,
			1.3f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1000.0f, 
			1400.0f, 
			300.0f, 
			600.0f, 
			0.6f, 
			-1.38f,
			0.51f,
			1.1f
			));

		creaturesDict.Add("BeeIcecream", new CreatureStats(
			1.7f,
			1.2f,
			1.2f,
			1000.0f, 
			1400.0f, 
			800.0f, 
			1200.0f, 
			150.0f, 
			300.0f, 
			0.6f, 
			-1.96f,
			0.57f,
			1.2f
			));

		creaturesDict.Add("BeeRainbow", new CreatureStats(
			1.7f,
			1.0f,
			1.2f,
			800.0f, 
			1000.0f, 
			800.0f, 
			1200.0f, 
			200.0f, 
			400.0f, 
			0.3f, 
			-2.2f,
			0.25f,
			1.1f
			));

		creaturesDict.Add("ButterflyAccordion", new CreatureStats(
			1.3f,
			0.8f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			400.0f, 
			700.0f, 
			1.0f, 
			-1.23f,
			-0.21f,
			0.9f
			));

		creaturesDict.Add("ButterflyRocket", new CreatureStats(
			1.4f,
			0.9f,
			1.1f,
			600.0f, 
			800.0f, 
			400.0f, 
			800.0f, 
			200.0f, 
			400.0f, 
			0.3f, 
			-1.52f,
			0.56f,
			0.9f
			));

		creaturesDict.Add("ButterflyIcecream", new CreatureStats(
			1.4f,
			0.8f,
			0.8f,
			600.0f, 
			800.0f, 
			400.0f, 
			800.0f, 
			100.0f, 
			200.0f, 
			0.3f, 
			-1.7f,
			0.48f,
			1.0f
			));

		creaturesDict.Add("ButterflyRainbow", new CreatureStats(
			1.6f,
			0.8f,
			0.9f,
			600.0f, 
			800.0f, 
			400.0f, 
			800.0f, 
			200.0f, 
			400.0f, 
			0.3f, 
			-1.91f,
			0.0f,
			1.0f
			));

		creaturesDict.Add("OctopusAccordion", new CreatureStats(
			1.5f,
			1.0f,
			0.8f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			200.0f, 
			400.0f, 
			1.0f, 
			-1.46f,
			0.25f,
			1.0f
			));

		creaturesDict.Add("OctopusRocket", new CreatureStats(
			1.8f,
			1.3f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			100.0f, 
			250.0f, 
			1.0f, 
			-1.41f,
			0.0f,
			1.0f
			));

		creaturesDict.Add("OctopusIcecream", new CreatureStats(
			1.6f,
			1.1f,
			1.2f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			250.0f, 
			500.0f, 
			1.0f, 
			-1.38f,
			0.58f,
			1.0f
			));

		creaturesDict.Add("OctopusRainbow", new CreatureStats(
			1.6f,
			1.1f,
			1.0f,
			800.0f, 
			1000.0f, 
			800.0f, 
			1200.0f, 
			100.0f, 
			200.0f, 
			0.3f, 
			-1.35f,
			0.47f,
			1.1f
			));

		creaturesDict.Add("WhaleAccordion", new CreatureStats(
			1.5f,
			0.9f,
			0.9f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			200.0f, 
			400.0f, 
			1.0f, 
			-0.9f,
			0.0f,
			0.9f
			));

		creaturesDict.Add("WhaleRocket", new CreatureStats(
			1.4f,
			0.9f,
			1.0f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			1200.0f, 
			1600.0f, 
			250.0f, 
			550.0f, 
			1.0f, 
			-0.9f,
			0.0f,
			1.0f
			));

		// The normal jump range (200 to 400) lies below the direction range (600 to 800); in every
		// other row the normal range sits above the direction range.
		creaturesDict.Add("WhaleIcecream", new CreatureStats(
			1.5f,
			0.8f,
			0.8f,
			CREATURE_JUMP_FROM_MACHINE_MIN_VALUE, 
			CREATURE_JUMP_FROM_MACHINE_MAX_VALUE, 
			200.0f, 
			400.0f, 
			600.0f, 
			800.0f, 
			1.0f, 
			-0.45f,
			0.0f,
			1.0f
			));

		creaturesDict.Add("WhaleRainbow", new CreatureStats(
			2.0f,
			1.0f,
			0.8f,
			600.0f, 
			800.0f, 
			600.0f, 
			1000.0f, 
			100.0f, 
			200.0f, 
			0.3f, 
			-0.6f,
			-0.39f,
			1.1f
			));


		//add all items stats
		itemsDict.Add("Sheep", new ItemStats(1.05f, 0.45f));
		// Item x values fall into two groups, 0.8 to 1.05 for the keys that begin creature names
		// and -0.85 to -0.95 for the keys that end them; y runs from 0.2 (Snail) to 0.5.
		itemsDict.Add("Rabbit", new ItemStats(1.0f, 0.45f));
		itemsDict.Add("Snail", new ItemStats(0.95f, 0.2f));
		itemsDict.Add("Elephant", new ItemStats(1.0f, 0.45f));
		itemsDict.Add("Bulb", new ItemStats(-0.9f, 0.4f));
		itemsDict.Add("Watermelon", new ItemStats(-0.9f, 0.4f));
		itemsDict.Add("Umbrella", new ItemStats(-0.9f, 0.45f));
		itemsDict.Add("Guitar", new ItemStats(-0.9f, 0.4f));
		itemsDict.Add("Octopus", new ItemStats(0.8f, 0.3f));
		itemsDict.Add("Bee", new ItemStats(1.0f, 0.4f));
		itemsDict.Add("Butterfly", new ItemStats(0.8f, 0.5f));
		itemsDict.Add("Whale", new ItemStats(0.9f, 0.45f));
		itemsDict.Add("Icecream", new ItemStats(-0.85f, 0.3f));
		itemsDict.Add("Accordion", new ItemStats(-0.85f, 0.45f));
		itemsDict.Add("Rainbow", new ItemStats(-0.9f, 0.4f));
		itemsDict.Add("Rocket", new ItemStats(-0.95f, 0.5f));



	}

	//get a game parameters instance
	public static GameParameters GetGameParameters() {
		// The first call builds both tables; later calls skip this and return the same object, so
		// the constructor's work runs once unless something assigns null to the public instance
		// field.
		if (instance == null) {
			instance = new GameParameters();
		}
		
		return instance;
	}

	//get a specific creature
	public CreatureStats GetCreature(string creatureName) {
		// The indexer throws KeyNotFoundException for an unknown name and ArgumentNullException
		// for null instead of returning null, so callers must pass a key exactly as it was added
		// in the constructor.
		return creaturesDict[creatureName];
	}

	public ItemStats GetItem(string itemName) {
		// Follows the same lookup rules as GetCreature, over the 16 single-word item keys.
		return itemsDict[itemName];
	}
}

/// <summary>
/// A data row with public mutable fields; GetCreature returns the object stored in the table, so
/// writing to one of its fields changes it for every later caller.
/// </summary>
public class CreatureStats {
	public float creatureOutSize;
	public float creatureInSize;
	public float creatureSpinSize;
	public float creatureJumpFromMachineMin;
	public float creatureJumpFromMachineMax;
	public float creatureJumpNormalMin;
	public float creatureJumpNormalMax;
	public float creatureJumpDirectionMin;
	public float creatureJumpDirectionMax;
	/// <summary>
	/// Across the table this is 1.0, 0.8, 0.6 or 0.3.
	/// </summary>
	public float creatureGravityScale;
	/// <summary>
	/// Table values run from -0.45 (WhaleIcecream) down to -2.2 (BeeRainbow).
	/// </summary>
	public float yPosLockedInMachine;
	public float xPosLockedInMachine;
	/// <summary>
	/// Table values run from 0.9 to 1.2.
	/// </summary>
	public float creatureLockedScale;
	
	/// <summary>
	/// Copies each argument into the field of the same name with no checks, so a min larger than
	/// its max is stored exactly as given.
	/// </summary>
	public CreatureStats(float creatureOutSize, float creatureInSize, float creatureSpinSize, 
	                     float creatureJumpFromMachineMin, float creatureJumpFromMachineMax, 
	                     float creatureJumpNormalMin, float creatureJumpNormalMax, 
	                     float creatureJumpDirectionMin, float creatureJumpDirectionMax, 
	                     float creatureGravityScale, float yPosLockedInMachine, float xPosLockedInMachine, 
	                     float creatureLockedScale) {
		this.creatureOutSize = creatureOutSize;
		this.creatureInSize = creatureInSize;
		this.creatureSpinSize = creatureSpinSize;
		this.creatureJumpFromMachineMin = creatureJumpFromMachineMin;
		this.creatureJumpFromMachineMax = creatureJumpFromMachineMax;
		this.creatureJumpNormalMin = creatureJumpNormalMin;
		this.creatureJumpNormalMax = creatureJumpNormalMax;
		this.creatureJumpDirectionMin = creatureJumpDirectionMin;
		this.creatureJumpDirectionMax = creatureJumpDirectionMax;
		this.creatureGravityScale = creatureGravityScale;
		this.yPosLockedInMachine = yPosLockedInMachine;
		this.xPosLockedInMachine = xPosLockedInMachine;
		this.creatureLockedScale = creatureLockedScale;
	}
}

/// <summary>
/// Follows the same sharing rule as CreatureStats: GetItem returns the stored object, so field
/// writes affect every later lookup.
/// </summary>
public class ItemStats {
	public float xPosInMachine;
	public float yPosInMachine;
	
	public ItemStats(float xPosInMachine, float yPosInMachine) {
		this.xPosInMachine = xPosInMachine;
		this.yPosInMachine = yPosInMachine;

	}
}
