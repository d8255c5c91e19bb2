/*
 * Holds the game's fixed tuning values, the lookup tables that describe fruits, stages,
 * attributes, animals, builds, interiors and furniture, and the small static helpers that read
 * them. The tables are arrays where the position is the kind number, and the matching enums or
 * MIN/MAX pairs define which positions are valid. Most lookup helpers first call a range check and
 * only then index the array. On a bad kind they return a fallback instead: null, 0, -1,
 * STAGES_NON, "none" or 100, depending on the helper. Static field initializers run top to bottom,
 * so values that derive from other fields must stay below them. The only mutable shared state is
 * the timeSpan field and the table arrays, which are not readonly and can be replaced.
 */
using UnityEngine;
using System;

/// <summary>
/// Apart from the empty Start and Update, every member is static, so callers use Common.X directly
/// and need no instance in the scene to read the tables.
/// </summary>
public class Common : MonoBehaviour 
{
    /// <summary>
    /// Three platform values, numbered 0, 1 and 2 in order.
    /// </summary>
    public enum FLATFORMKIND
    {
        FLATFORMKIND_PC,
        FLATFORMKIND_IOS,
        FLATFORMKIND_ANDROID,
    }

    /// <summary>
    /// The platform is fixed in this initializer rather than detected at runtime. Because it is
    /// static readonly, switching platforms means editing this line.
    /// </summary>
    public static readonly FLATFORMKIND FLATFORM_NUM = FLATFORMKIND.FLATFORMKIND_ANDROID;

    /// <summary>
    /// This is the reference layout size that the screen ratios below divide by.
    /// </summary>
    public static readonly float BACK_SIZE_WIDTH  = 750.0f;
    public static readonly float BACK_SIZE_HEIGHT = 1334.0f;
    /// <summary>
    /// The per-axis ratio is computed once, when the class is first initialized, from Screen.width
    /// and Screen.height. For example, a 1500x2668 screen gives (2, 2). Later resolution changes
    /// are not picked up, because the field is static readonly.
    /// </summary>
    public static readonly Vector2 BACK_SCREEN_RATIO_VEC = new Vector2(Screen.width/Common.BACK_SIZE_WIDTH, Screen.height/Common.BACK_SIZE_HEIGHT);
    /// <summary>
    /// Averages the two axis ratios into one scale. For example, a 1125x1334 screen gives (1.5,
    /// 1.0), which averages to 1.25. This line relies on BACK_SCREEN_RATIO_VEC being initialized
    /// above it.
    /// </summary>
    public static readonly float BACK_SCREEN_RATIO_FLOAT = (Common.BACK_SCREEN_RATIO_VEC.x + Common.BACK_SCREEN_RATIO_VEC.y)*0.5f;
            
    public static readonly int MSG_MAX = 10;

    /// <summary>
    /// The movement states are distinct ints from 0 to 6, with 0 meaning no state. They are static
    /// readonly rather than const, so they cannot be used as switch case labels.
    /// </summary>
    public static readonly int STATE_NULL = 0;
    public static readonly int STATE_IDLE = 1;
    public static readonly int STATE_WALK = 2;
    public static readonly int STATE_JUMP = 3;
    public static readonly int STATE_FALL = 4;
    public static readonly int STATE_HOLD = 5;
    public static readonly int STATE_RUN  = 6;

    public static readonly float MOVE_SPEED               = 5.0f;
    public static readonly float MOVE_POWER_WIDTH         = 0.2f;
    public static readonly float MOVE_POWER_HEIGHT_INC    = 1.0f;
    public static readonly float MOVE_POWER_HEIGHT_DEC    = 0.7f;
    /// <summary>
    /// Together with ZERO and MAX below, this gives an ordered range of -0.8 &lt; 0.0 &lt; 1.0 for
    /// the height values.
    /// </summary>
    public static readonly float MOVE_POWER_HEIGHT_MIN    = -0.8f;
    public static readonly float MOVE_POWER_HEIGHT_ZERO   = 0.0f;
    public static readonly float MOVE_POWER_HEIGHT_MAX    = 1.0f;
    public static readonly float MOVE_POWER_RECOVERY      = 0.6f;
    
    public static readonly float JUMP_POWER               = 5.0f;
    public static readonly float JUMP_DELAY_TIME           = 1.0f;
    
    public static readonly double HEART_CHARGE_TIME       = 1200.0;        //回復してくる時間　1200 = 20 分
    /// <summary>
    /// Derived from the field above: 1200 + 10 = 1210 seconds. It must stay declared after
    /// HEART_CHARGE_TIME, or it would read that field's default of 0 during initialization.
    /// </summary>
    public static readonly double HEART_RECOVERY_TIME     = HEART_CHARGE_TIME + 10.0;    //最後まで回復するかの時間
    public static readonly int   HEART_COLLECT_MIN        = 0;
    public static readonly int   HEART_COLLECT_MAX        = 5;
    public static readonly int   HEART_BUY_NEED_POTION    = 50;

    /// <summary>
    /// Counts the three rain types 0 to 2. The damage and colour constants below follow the same
    /// normal, acidic, poison order.
    /// </summary>
    public static readonly int RAIN_TYPE_MAX    = 3;
    public static readonly int RAIN_TYPE_NORMAL = 0;
    public static readonly int RAIN_TYPE_ACIDIC = 1;
    public static readonly int RAIN_TYPE_POISON = 2;

    public static readonly float RAIN_DAMAGE_NORMAL = 1;        //0.01 = 1%
    public static readonly float RAIN_DAMAGE_ACIDIC = 1.7f;     //0.01 = 1%
    public static readonly float RAIN_DAMAGE_POISON = 2.4f;     //0.01 = 1%

    /// <summary>
    /// Unity's three-argument Color constructor sets alpha to 1, so all three rain colours are
    /// fully opaque.
    /// </summary>
    public static readonly Color RAIN_COLOR_NORMAL = new Color(1.0f, 1.0f, 1.0f);
    public static readonly Color RAIN_COLOR_ACIDIC = new Color(0.8f, 0.3f, 0.3f);
    public static readonly Color RAIN_COLOR_POISON = new Color(0.8f, 0.3f, 0.8f);

    public static readonly float DEMAGE_SAFE_ANGLE = 30.0f;

    /// <summary>
    /// The energy range is 0 to 100, the kind of min and max pair that safeDataFloat and its Inc
    /// and Dec variants clamp between.
    /// </summary>
    public static readonly float ENERGY_MIN =   0.0f;
    public static readonly float ENERGY_MAX = 100.0f;
    //1 秒間でどのくらい減るかを決める
    public static readonly float ENERGY_BREAK_TIME = 1.0f;

    //プレイヤーが生存しているかどうか調べるための高度
    public static readonly float HEIGHT_SAFE  = -30.0f;
    //プレイヤーの移動可能高度
    public static readonly float HEIGHT_MIN   = -50.0f;
    //プレイヤーの移動可能高度
    public static readonly float HEIGHT_MAX   = 50.0f;
    
    //メインでのプレイヤーの出現場所
    public static readonly Vector3 MAIN_PLAYER_START = new Vector3(48.0f, 2.0f, 30.0f);

    /// <summary>
    /// CheckStageKind uses the half-open range [MIN, MAX), which is 0 to 5: the six stages
    /// STAGES_MELLOWEEN through STAGES_DESERTVALLEY. CheckStageKindInclude uses INCLUDE as its
    /// upper bound, which widens the range to 0 to 8, up to STAGES_COLLECT.
    /// </summary>
    public static readonly int STAGE_KIND_MIN =   0;
    public static readonly int STAGE_KIND_MAX =   6;
    public static readonly int STAGE_KIND_INCLUDE = 9;
    /// <summary>
    /// These strings are returned by GetStageKindName and read by STAGE_INFO. They must stay above
    /// STAGE_INFO, because a static initializer placed earlier would read them while they are still
    /// null.
    /// </summary>
    public static readonly string STAGE_NAME_MELLOWEEN     = "Melloween";
    public static readonly string STAGE_NAME_WOODIA        = "Woodia";
    public static readonly string STAGE_NAME_BAMBABA       = "Bambaba";
    public static readonly string STAGE_NAME_WIZROCK       = "Wizrock";
    public static readonly string STAGE_NAME_GRAVEYARD     = "Graveyard";
    public static readonly string STAGE_NAME_DESERTVALLEY  = "DesertValley";
    public static readonly string STAGE_NAME_INTRO         = "Intro";
    public static readonly string STAGE_NAME_MAIN          = "Main";
    public static readonly string STAGE_NAME_COLLECT       = "Collect";

    /// <summary>
    /// The half-open range 0 to 11 covers the twelve non-NONE FRUITS values and the twelve
    /// FRUIT_INFO entries.
    /// </summary>
    public static readonly int FRUIT_KIND_MIN =       0;
    public static readonly int FRUIT_KIND_MAX =      12;

    /// <summary>
    /// The mission fruit kind range used by CheckMissionFruitKind is 0 to 5.
    /// </summary>
    public static readonly int FRUIT_MISSION_KIND_MIN =    0;
    public static readonly int FRUIT_MISSION_KIND_MAX =    6;
    public static readonly int FRUIT_MISSION_CNT_MAX  =    5;

    /// <summary>
    /// GetFruitStage indexes this array by (int)fruit, so the rows must stay in the same order as
    /// the FRUITS enum. Names come from the enum's ToString, for example "APPLE". Each of the six
    /// stages gets exactly two fruits.
    /// </summary>
    public static FruitInfo[] FRUIT_INFO = new FruitInfo[]
    {
        new FruitInfo(Common.FRUITS.APPLE.ToString(),     Common.STAGES.STAGES_MELLOWEEN ),
        new FruitInfo(Common.FRUITS.BANANA.ToString(),    Common.STAGES.STAGES_BAMBABA ),
        new FruitInfo(Common.FRUITS.CARROT.ToString(),    Common.STAGES.STAGES_MELLOWEEN ),
        new FruitInfo(Common.FRUITS.CHERRY.ToString(),    Common.STAGES.STAGES_WIZROCK ),
        new FruitInfo(Common.FRUITS.GARLIC.ToString(),    Common.STAGES.STAGES_DESERTVALLEY ),
        new FruitInfo(Common.FRUITS.GRAPE.ToString(),     Common.STAGES.STAGES_WOODIA ),
        new FruitInfo(Common.FRUITS.KIWI.ToString(),      Common.STAGES.STAGES_BAMBABA ),
        new FruitInfo(Common.FRUITS.MUSHROOM.ToString(),  Common.STAGES.STAGES_GRAVEYAR ),
        new FruitInfo(Common.FRUITS.PEA.ToString(),       Common.STAGES.STAGES_WIZROCK ),
        new FruitInfo(Common.FRUITS.PUMPKIN.ToString(),   Common.STAGES.STAGES_GRAVEYAR ),
        new FruitInfo(Common.FRUITS.TOMATO.ToString(),    Common.STAGES.STAGES_WOODIA ),
        new FruitInfo(Common.FRUITS.YAM.ToString(),       Common.STAGES.STAGES_DESERTVALLEY ),
    };

    /// <summary>
    /// Rows follow STAGES 0 to 5. The constructor order is (name, needHeart, needPotion), so every
    /// stage gets needHeart 1, and needPotion rises 0, 20, 40, 60, 80, 100.
    /// </summary>
    public static StageInfo[] STAGE_INFO = new StageInfo[]
    {
        new StageInfo(STAGE_NAME_MELLOWEEN,    1, 0 ),            //ステージを解放するために必要なハートの数
        new StageInfo(STAGE_NAME_WOODIA,       1, 20 ),            //ステージを解放するために必要なハートの数
        new StageInfo(STAGE_NAME_BAMBABA,      1, 40 ),            //ステージを解放するために必要なハートの数
        new StageInfo(STAGE_NAME_WIZROCK,      1, 60 ),            //ステージを解放するために必要なハートの数
        new StageInfo(STAGE_NAME_GRAVEYARD,    1, 80 ),            //ステージを解放するために必要なハートの数
        new StageInfo(STAGE_NAME_DESERTVALLEY, 1, 100 ),            //ステージを解放するために必要なハートの数
    };

    //collect
    public static readonly int COLLECT_MIN =          0;
    /// <summary>
    /// This cap is well below int.MaxValue (2,147,483,647), so adding small increments through
    /// safeDataIntInc near the cap cannot wrap around before the clamp.
    /// </summary>
    public static readonly int COLLECT_MAX =  999999999;

    /// <summary>
    /// Each fruit count steps by 1 and is bounded to 0 to 10.
    /// </summary>
    public static readonly int COLLECT_FRUIT_INC =   1;
    public static readonly int COLLECT_FRUIT_MIN =   0;
    public static readonly int COLLECT_FRUIT_MAX =  10;

    /// <summary>
    /// Emerald adds 1 and purple adds 3 per pickup of that kind.
    /// </summary>
    public static readonly int COLLECT_POSION_EMERALD_INC = 1;
    public static readonly int COLLECT_POSION_PURPLE_INC = 3;

    /// <summary>
    /// NULL is -1, outside the 0 to 19 slot range accepted by CheckFurnitureCollectNum, so it can
    /// mark an empty slot.
    /// </summary>
    public static readonly int COLLECT_FURNITURE_NULL =   -1;
    public static readonly int COLLECT_FURNITURE_MIN =    0;
    public static readonly int COLLECT_FURNITURE_MAX =   20;

    //battle
    public static readonly int BATTLE_RHYTHM_CIRCLE_NULL = -1;
    /// <summary>
    /// CheckBattleCircleCnt accepts counts 0 to 9. NULL is -1, below that range.
    /// </summary>
    public static readonly int BATTLE_RHYTHM_CIRCLE_MIN = 0;
    public static readonly int BATTLE_RHYTHM_CIRCLE_MAX = 10;

    public static readonly float BATTLE_COMBO_INC = 0.3f;

    public static readonly int BATTLE_LEVEL_MAX  = 99999;

    //attribute
    public static readonly int ATTRIBUTE_KIND_NULL = -1;
    /// <summary>
    /// The half-open range 0 to 2 matches ATTRIBUTE_RED, GREEN and BLUE. ATTRIBUTE_KIND_NULL (-1)
    /// lines up with ATTRIBUTE_NULL.
    /// </summary>
    public static readonly int ATTRIBUTE_KIND_MIN =   0;
    public static readonly int ATTRIBUTE_KIND_MAX =   3;

    /// <summary>
    /// Each row pairs a name with a resource path. Rows must stay in ATTRIBUTE enum order: RED 0,
    /// GREEN 1, BLUE 2.
    /// </summary>
    public static AttributeInfo[] ATTRIBUTE_INFO = new AttributeInfo[]
    {
        new AttributeInfo("red",   "Image/Attribute/attribute_red"),
        new AttributeInfo("green", "Image/Attribute/attribute_green"),
        new AttributeInfo("blue",  "Image/Attribute/attribute_blue"),
    };

    //animal
    public static readonly int COLLECT_PET_NULL = -1;
    /// <summary>
    /// CheckPetCollectNum accepts pet collection slots 0 to 19. NULL is -1.
    /// </summary>
    public static readonly int COLLECT_PET_MIN =    0;
    public static readonly int COLLECT_PET_MAX =   20;

    /// <summary>
    /// Each level adds 20% of the base stat in GetAnimalPower, GetAnimalHeal and GetAnimalHealth.
    /// </summary>
    public static readonly float PET_LEVEL_INC_PER =   0.2f;

    /// <summary>
    /// CheckPetMergeLevel excludes both ends, so it only accepts levels 1 to 19, even though
    /// ANIMAL_GROW has rows for 0 and 20.
    /// </summary>
    public static readonly int PET_MERGE_LEVEL_MIN =   0;
    public static readonly int PET_MERGE_LEVEL_MAX =  20;

    /// <summary>
    /// CheckAnimalAssign accepts assignment slots 0 to 2. NULL is -1.
    /// </summary>
    public static readonly int PET_ASSIGN_NULL = -1;
    public static readonly int PET_ASSIGN_MIN =    0;
    public static readonly int PET_ASSIGN_MAX =    3;
    /// <summary>
    /// With a max of 1, CheckAnimalEnemy accepts only index 0.
    /// </summary>
    public static readonly int PET_ENEMY_MAX =     1;

    public static readonly int PET_MERGE_BASE =   0;
    public static readonly int PET_MERGE_ITEM =   1;

    /// <summary>
    /// The wander box is built from this centre: MIN works out to (23, 0, 23) and MAX to (34, 0,
    /// 37). Both rely on the centre being initialized first, so it must stay declared above them.
    /// </summary>
    public static readonly Vector3 PET_WANDER_CENTER = new Vector3(30, 0.0f, 30);
    public static readonly Vector3 PET_WANDER_MIN    = Common.PET_WANDER_CENTER + new Vector3(-7, 0.0f, -7);
    public static readonly Vector3 PET_WANDER_MAX    = Common.PET_WANDER_CENTER + new Vector3( 4, 0.0f, 7);

    /// <summary>
    /// These are the lower and upper bounds of a delay, 5 to 20.
    /// </summary>
    public static readonly float PET_WANDER_DELAY_MIN = 5.0f;
    public static readonly float PET_WANDER_DELAY_MAX = 20.0f;

    /// <summary>
    /// There are 21 rows, and each row's level equals its index, 0 to 20, matching
    /// PET_MERGE_LEVEL_MAX. usePotion climbs from 0 to 550, with the step widening by 5 every two
    /// levels: 5, 5, 10, 10, 15 and so on up to 50.
    /// </summary>
    public static AnimalGrow[] ANIMAL_GROW = new AnimalGrow[]
    {
        new AnimalGrow( 0, 0), 
        new AnimalGrow( 1, 5), 
        new AnimalGrow( 2, 10), 
        new AnimalGrow( 3, 20), 
        new AnimalGrow( 4, 30), 
        new AnimalGrow( 5, 45), 
        new AnimalGrow( 6, 60),
        new AnimalGrow( 7, 80),
        new AnimalGrow( 8, 100),
        new AnimalGrow( 9, 125),
        new AnimalGrow(10, 150),
        new AnimalGrow(11, 180),
        new AnimalGrow(12, 210),
        new AnimalGrow(13, 245),
        new AnimalGrow(14, 280),
        new AnimalGrow(15, 320),
        new AnimalGrow(16, 360),
        new AnimalGrow(17, 405),
        new AnimalGrow(18, 450),
        new AnimalGrow(19, 500),
        new AnimalGrow(20, 550),
    };

    /// <summary>
    /// The half-open range 0 to 41 matches the 42 rows of MISSION_ANIMAL_INFO.
    /// CheckMissionAnimalKind guards every index into that table.
    /// </summary>
    public static readonly int MISSION_ANIMAL_NULL = -1;
    public static readonly int MISSION_ANIMAL_MIN =    0;
    public static readonly int MISSION_ANIMAL_MAX =   42;

    /// <summary>
    /// Each row's position is the animal kind number used by GetAnimalPower, GetAnimalHeal and
    /// GetAnimalHealth. Arguments follow the constructor order: name, prefab path, appearMission,
    /// appearStar, appearPer, appearLevel, mergePer, stage, fruit, fruitCnt, tribe, attribute,
    /// power, heal, health, comboPer, price. The first 30 rows are six blocks of five, one per
    /// stage in STAGES order, with appearMission true and fruitCnt 1 to 5. The last 12 have
    /// appearMission false, fruit YAM ×5, comboPer 80 and price 10, 15 or 20.
    /// </summary>
    public static MissionAnimalInfo[] MISSION_ANIMAL_INFO = new MissionAnimalInfo[]
    {
        new MissionAnimalInfo(
            "Animal.Popo", 
            "Prefabs/Animals/Mushroom/Mushroom000", 
            true, 0, 100, 0, 50, 
            STAGES.STAGES_MELLOWEEN,
            FRUITS.APPLE,               1,
            ANIMALTRIBE.ANIMALTRIBE_MUSHROOM,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            9, 2, 50, 30, 3),
        new MissionAnimalInfo(
            "Animal.Poko", 
            "Prefabs/Animals/Mushroom/Mushroom001", 
            true,  0, 40, 0, 60, 
            STAGES.STAGES_MELLOWEEN,
            FRUITS.CARROT,         2,
            ANIMALTRIBE.ANIMALTRIBE_MUSHROOM,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            8, 2, 55, 30, 4),
        new MissionAnimalInfo(
            "Animal.Poka", 
            "Prefabs/Animals/Mushroom/Mushroom002", 
            true,  0, 30, 0, 70, 
            STAGES.STAGES_MELLOWEEN,
            FRUITS.APPLE,               3,
            ANIMALTRIBE.ANIMALTRIBE_MUSHROOM,
            ATTRIBUTE.ATTRIBUTE_RED,
            10, 2, 46, 30, 5),
        new MissionAnimalInfo(
            "Animal.Pona", 
            "Prefabs/Animals/Mushroom/Mushroom003", 
            true,  10, 20, 0, 80, 
            STAGES.STAGES_MELLOWEEN,
            FRUITS.CARROT,         4,
            ANIMALTRIBE.ANIMALTRIBE_MUSHROOM,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            9, 2, 55, 30, 6),
        new MissionAnimalInfo(
            "Animal.Ponpon", 
            "Prefabs/Animals/Mushroom/Mushroom004", 
            true, 30, 10, 0, 90,
            STAGES.STAGES_MELLOWEEN,
            FRUITS.APPLE,               5,
            ANIMALTRIBE.ANIMALTRIBE_MUSHROOM,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            9, 3, 50, 30, 7),

        new MissionAnimalInfo(
            "Animal.Shiraken", 
            "Prefabs/Animals/Snake/Snake000", 
            true,  0, 100, 0, 50, 
            STAGES.STAGES_WOODIA,
            FRUITS.GRAPE,               1,
            ANIMALTRIBE.ANIMALTRIBE_SNAKE,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            12, 1, 42, 40, 3),
        new MissionAnimalInfo(
            "Animal.Shirine", 
            "Prefabs/Animals/Snake/Snake001", 
            true,  0, 40, 0, 60, 
            STAGES.STAGES_WOODIA,
            FRUITS.TOMATO,         2,
            ANIMALTRIBE.ANIMALTRIBE_SNAKE,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            11, 1, 46, 40, 4),
        new MissionAnimalInfo(
            "Animal.Shiller", 
            "Prefabs/Animals/Snake/Snake002", 
            true,  0, 30, 0, 70, 
            STAGES.STAGES_WOODIA,
            FRUITS.GRAPE,               3,
            ANIMALTRIBE.ANIMALTRIBE_SNAKE,
            ATTRIBUTE.ATTRIBUTE_RED,
            13, 1, 38, 40, 5),
        new MissionAnimalInfo(
            "Animal.Shistin", 
            "Prefabs/Animals/Snake/Snake003", 
            true,  10, 20, 0, 80, 
            STAGES.STAGES_WOODIA,
            FRUITS.TOMATO,         4,
            ANIMALTRIBE.ANIMALTRIBE_SNAKE,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            12, 1, 46, 40, 6),
        new MissionAnimalInfo(
            "Animal.Shiron", 
            "Prefabs/Animals/Snake/Snake004",                        
            true, 30, 10, 0, 90,
            STAGES.STAGES_WOODIA,
            FRUITS.GRAPE,               5,
            ANIMALTRIBE.ANIMALTRIBE_SNAKE,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            12, 2, 42, 40, 7),

        new MissionAnimalInfo(
            "Animal.Tonton", 
            "Prefabs/Animals/Boar/Boar000", 
            true,  0, 100, 0, 50, 
            STAGES.STAGES_BAMBABA,
            FRUITS.BANANA,               1,
            ANIMALTRIBE.ANIMALTRIBE_BOAR,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            7, 3, 59, 50, 3),
        new MissionAnimalInfo(
            "Animal.Tonson", 
            "Prefabs/Animals/Boar/Boar001", 
            true,  0, 40, 0, 60, 
            STAGES.STAGES_BAMBABA,
            FRUITS.KIWI,               2,
            ANIMALTRIBE.ANIMALTRIBE_BOAR,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            6, 3, 63, 50, 4),
        new MissionAnimalInfo(
            "Animal.Tonju", 
            "Prefabs/Animals/Boar/Boar002", 
            true,  0, 30, 0, 70, 
            STAGES.STAGES_BAMBABA,
            FRUITS.BANANA,               3,
            ANIMALTRIBE.ANIMALTRIBE_BOAR,
            ATTRIBUTE.ATTRIBUTE_RED,
            8, 3, 54, 50, 5),
        new MissionAnimalInfo(
            "Animal.Tondy", 
            "Prefabs/Animals/Boar/Boar003", 
            true,  10, 20, 0, 80, 
            STAGES.STAGES_BAMBABA,
            FRUITS.KIWI,               4,
            ANIMALTRIBE.ANIMALTRIBE_BOAR,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            7, 3, 63, 50, 6),
        new MissionAnimalInfo(
            "Animal.Tonka", 
            "Prefabs/Animals/Boar/Boar004", 
            true, 30, 10, 0, 90,
            STAGES.STAGES_BAMBABA,
            FRUITS.BANANA,               5,
            ANIMALTRIBE.ANIMALTRIBE_BOAR,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            7, 4, 59, 50, 7),
            
        new MissionAnimalInfo(
            "Animal.Merry", 
            "Prefabs/Animals/Sheep/Sheep000", 
            true,  0, 100, 0, 50, 
            STAGES.STAGES_WIZROCK,
            FRUITS.PEA,         1,
            ANIMALTRIBE.ANIMALTRIBE_SHEEP,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            18, 4, 98, 60, 3),
        new MissionAnimalInfo(
            "Animal.Medel", 
            "Prefabs/Animals/Sheep/Sheep001", 
            true,  0, 40, 0, 60, 
            STAGES.STAGES_WIZROCK,
            FRUITS.CHERRY,         2,
            ANIMALTRIBE.ANIMALTRIBE_SHEEP,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            16, 4, 108, 60, 4),
        new MissionAnimalInfo(
            "Animal.Mebon", 
            "Prefabs/Animals/Sheep/Sheep002", 
            true,  0, 30, 0, 70, 
            STAGES.STAGES_WIZROCK,
            FRUITS.PEA,         3,
            ANIMALTRIBE.ANIMALTRIBE_SHEEP,
            ATTRIBUTE.ATTRIBUTE_RED,
            20, 4, 91, 60, 5),
        new MissionAnimalInfo(
            "Animal.Mero", 
            "Prefabs/Animals/Sheep/Sheep003", 
            true,  10, 20, 0, 80, 
            STAGES.STAGES_WIZROCK,
            FRUITS.CHERRY,         4,
            ANIMALTRIBE.ANIMALTRIBE_SHEEP,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            16, 4, 108, 60, 6),
        new MissionAnimalInfo(
            "Animal.Meshu", 
            "Prefabs/Animals/Sheep/Sheep004", 
            true, 30, 10, 0, 90,
            STAGES.STAGES_WIZROCK,
            FRUITS.PEA,         5,
            ANIMALTRIBE.ANIMALTRIBE_SHEEP,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            18, 5, 98, 60, 7),

        new MissionAnimalInfo(
            "Animal.Hoho", 
            "Prefabs/Animals/Teruteru/Teruteru000", 
            true,  0, 100, 0, 50, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.MUSHROOM,         1,
            ANIMALTRIBE.ANIMALTRIBE_TERUTERU,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            24, 2, 84, 70, 3),
        new MissionAnimalInfo(
            "Animal.Horin", 
            "Prefabs/Animals/Teruteru/Teruteru001", 
            true,  0, 40, 0, 60, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.PUMPKIN,         2,
            ANIMALTRIBE.ANIMALTRIBE_TERUTERU,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            21, 2, 92, 70, 4),
        new MissionAnimalInfo(
            "Animal.Hoko", 
            "Prefabs/Animals/Teruteru/Teruteru002", 
            true,  0, 30, 0, 70, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.MUSHROOM,         3,
            ANIMALTRIBE.ANIMALTRIBE_TERUTERU,
            ATTRIBUTE.ATTRIBUTE_RED,
            27, 2, 75, 70, 5),
        new MissionAnimalInfo(
            "Animal.Horeah", 
            "Prefabs/Animals/Teruteru/Teruteru003", 
            true,  10, 20, 0, 80, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.PUMPKIN,         4,
            ANIMALTRIBE.ANIMALTRIBE_TERUTERU,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            24, 2, 92, 70, 6),
        new MissionAnimalInfo(
            "Animal.Hoky", 
            "Prefabs/Animals/Teruteru/Teruteru004", 
            true, 30, 10, 0, 90,
            STAGES.STAGES_GRAVEYAR,
            FRUITS.MUSHROOM,         5,
            ANIMALTRIBE.ANIMALTRIBE_TERUTERU,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            24, 3, 84, 70, 7),

        new MissionAnimalInfo(
            "Animal.Caky", 
            "Prefabs/Animals/Cactus/Cactus000", 
            true,  0, 100, 0, 50, 
            STAGES.STAGES_DESERTVALLEY,
            FRUITS.YAM,         1,
            ANIMALTRIBE.ANIMALTRIBE_CACTUS,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            14, 6, 118, 80, 3),
        new MissionAnimalInfo(
            "Animal.Cakoon", 
            "Prefabs/Animals/Cactus/Cactus001", 
            true,  0, 40, 0, 60, 
            STAGES.STAGES_DESERTVALLEY,
            FRUITS.GARLIC,         2,
            ANIMALTRIBE.ANIMALTRIBE_CACTUS,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            13, 6, 127, 80, 4),
        new MissionAnimalInfo(
            "Animal.Caktory", 
            "Prefabs/Animals/Cactus/Cactus002", 
            true,  0, 30, 0, 70, 
            STAGES.STAGES_DESERTVALLEY,
            FRUITS.YAM,         3,
            ANIMALTRIBE.ANIMALTRIBE_CACTUS,
            ATTRIBUTE.ATTRIBUTE_RED,
            17, 6, 107, 80, 5),
        new MissionAnimalInfo(
            "Animal.Cakta", 
            "Prefabs/Animals/Cactus/Cactus003", 
            true,  10, 20, 0, 80, 
            STAGES.STAGES_DESERTVALLEY,
            FRUITS.GARLIC,         4,
            ANIMALTRIBE.ANIMALTRIBE_CACTUS,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            14, 6, 127, 80, 6),
        new MissionAnimalInfo(
            "Animal.Cakpo", 
            "Prefabs/Animals/Cactus/Cactus004", 
            true, 30, 10, 0, 90,
            STAGES.STAGES_DESERTVALLEY,
            FRUITS.YAM,         5,
            ANIMALTRIBE.ANIMALTRIBE_CACTUS,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            14, 7, 118, 80, 7),

        new MissionAnimalInfo(
            "Animal.Mocho", 
            "Prefabs/Animals/Momo/Momo000", 
            false, 50, 10, 10, 40, 
            STAGES.STAGES_WOODIA,  
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_MOMO,
            ATTRIBUTE.ATTRIBUTE_RED,
            40, 7, 176, 80, 10),
        new MissionAnimalInfo(
            "Animal.Mogue", 
            "Prefabs/Animals/Momo/Momo001", 
            false, 100, 10, 15, 50, 
            STAGES.STAGES_WOODIA,  
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_MOMO,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            32, 8, 216, 80, 15),
        new MissionAnimalInfo(
            "Animal.Mochi", 
            "Prefabs/Animals/Momo/Momo002",                         
            false, 150, 10, 20, 60, 
            STAGES.STAGES_WOODIA,  
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_MOMO,
            ATTRIBUTE.ATTRIBUTE_BLUE,
            36, 9, 196, 80, 20),

        new MissionAnimalInfo(
            "Animal.Tring",                      
            "Prefabs/Animals/Tree/Tree000", 
            false,  50, 10, 10, 40, 
            STAGES.STAGES_BAMBABA,  
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_TREE,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            49, 12, 312, 80, 10),
        new MissionAnimalInfo(
            "Animal.Trina",                      
            "Prefabs/Animals/Tree/Tree001",       
            false, 100, 10, 15, 50, 
            STAGES.STAGES_BAMBABA,  
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_TREE,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            59, 12, 266, 80, 15),
        new MissionAnimalInfo(
            "Animal.Trika",                      
            "Prefabs/Animals/Tree/Tree002", 
            false, 150, 10, 20, 60, 
            STAGES.STAGES_BAMBABA,  
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_TREE,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            54, 14, 294, 80, 20),

        new MissionAnimalInfo(
            "Animal.Ragoon",                     
            "Prefabs/Animals/Dragon/Dragon000",   
            false,  50, 10, 10, 40, 
            STAGES.STAGES_WIZROCK, 
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_DRAGON,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            51, 24, 518, 80, 10),
        new MissionAnimalInfo(
            "Animal.Raqua", 
            "Prefabs/Animals/Dragon/Dragon001", 
            false, 100, 10, 15, 50, 
            STAGES.STAGES_WIZROCK, 
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_DRAGON,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            56, 26, 470, 80, 15),
        new MissionAnimalInfo(
            "Animal.Rata", 
            "Prefabs/Animals/Dragon/Dragon002", 
            false, 150, 10, 20, 60, 
            STAGES.STAGES_WIZROCK, 
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_DRAGON,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            61, 25, 422, 80, 20),

        new MissionAnimalInfo(
            "Animal.Razel", 
            "Prefabs/Animals/Dragon/Dragon003",   
            false,  50, 10, 10, 40, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_DRAGON,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            125, 13, 436, 80, 10),
        new MissionAnimalInfo(
            "Animal.Raki", 
            "Prefabs/Animals/Dragon/Dragon004", 
            false, 100, 10, 15, 50, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_DRAGON,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            140, 12, 406, 80, 15),
        new MissionAnimalInfo(
            "Animal.Rapa", 
            "Prefabs/Animals/Dragon/Dragon005", 
            false, 150, 10, 20, 60, 
            STAGES.STAGES_GRAVEYAR,
            FRUITS.YAM,               5,
            ANIMALTRIBE.ANIMALTRIBE_DRAGON,
            ATTRIBUTE.ATTRIBUTE_GREEN,
            115, 16, 480, 80, 20),
    };

    /// <summary>
    /// The half-open range 0 to 6 matches the seven INTERIOR_BUILD values and the seven
    /// INTERIOR_BUILD_INFO rows.
    /// </summary>
    public static readonly int HOUSE_INTERIOR_BUILD_KIND_MIN = 0;
    public static readonly int HOUSE_INTERIOR_BUILD_KIND_MAX = 7;
                 
    /// <summary>
    /// BUILD_NONE (-1) falls outside every table index. BUILD_000 to BUILD_006 line up with
    /// INTERIOR_BUILD_INFO positions.
    /// </summary>
    public enum INTERIOR_BUILD
    {
        BUILD_NONE = -1,

        BUILD_000 = 0,
        BUILD_001,
        BUILD_002,
        BUILD_003,
        BUILD_004,
        BUILD_005,
        BUILD_006,
    };

    /// <summary>
    /// YARD_NONE (-1) marks no choice. YARD_000 to YARD_009 line up with the ten INTERIOR_YARD_INFO
    /// rows.
    /// </summary>
    public enum INTERIOR_YARD
    {
        YARD_NONE = -1,
        YARD_000 = 0,
        YARD_001,
        YARD_002,
        YARD_003,
        YARD_004,
        YARD_005,
        YARD_006,
        YARD_007,
        YARD_008,
        YARD_009,
    };

    /// <summary>
    /// TILE_NONE (-1) marks no choice. TILE_000 to TILE_009 line up with the ten INTERIOR_TILE_INFO
    /// rows.
    /// </summary>
    public enum INTERIOR_TILE
    {
        TILE_NONE = -1,
        TILE_000 = 0,
        TILE_001,
        TILE_002,
        TILE_003,
        TILE_004,
        TILE_005,
        TILE_006,
        TILE_007,
        TILE_008,
        TILE_009,
    };

    /// <summary>
    /// WALL_NONE (-1) marks no choice. WALL_000 to WALL_009 line up with the ten INTERIOR_WALL_INFO
    /// rows.
    /// </summary>
    public enum INTERIOR_WALL
    {
        WALL_NONE = -1,
        WALL_000 = 0,
        WALL_001,
        WALL_002,
        WALL_003,
        WALL_004,
        WALL_005,
        WALL_006,
        WALL_007,
        WALL_008,
        WALL_009,
    };

    /// <summary>
    /// The half-open range 0 to 42 covers the 43 INTERIOR_FURNITURE_INFO rows. NULL (-1) is what
    /// GetFurnitureKindNum returns when no key matches.
    /// </summary>
    public static readonly int HOUSE_INTERIOR_FURNITURE_KIND_NULL =  -1;
    public static readonly int HOUSE_INTERIOR_FURNITURE_KIND_MIN  =   0;
    public static readonly int HOUSE_INTERIOR_FURNITURE_KIND_MAX  =  43;
    public static readonly int HOUSE_INTERIOR_FURNITURE_START_X =  10;
    public static readonly int HOUSE_INTERIOR_FURNITURE_START_Y =  10;
    public static readonly int HOUSE_INTERIOR_FURNITURE_SIZE =   6;

    /// <summary>
    /// Six consecutive ints, 0 to 5, one per house size from 2x2 to 7x7.
    /// </summary>
    public static readonly int HOUSE_2X2 = 0;
    public static readonly int HOUSE_3X3 = 1;
    public static readonly int HOUSE_4X4 = 2;
    public static readonly int HOUSE_5X5 = 3;
    public static readonly int HOUSE_6X6 = 4;
    public static readonly int HOUSE_7X7 = 5;

    public static readonly int HOUSE_2X2_FURNITURE = 5;
    public static readonly int HOUSE_MAX_FURNITURE = 20;


    /// <summary>
    /// Constructor order is (name, star, price, size, startX, startY). Star grows tenfold from 1 to
    /// 1,000,000, price rises by 500 from 500 to 3500, size is 6 in every row, startX drops by 0.5
    /// from 11.5 to 8.5, and startY stays 10.5. GetInteriorKindBuildImage turns the name into an
    /// image path.
    /// </summary>
    public static BuildInfo[] INTERIOR_BUILD_INFO = new BuildInfo[]
    {
        new BuildInfo("Build000",      1,     500,     6, 11.5f, 10.5f),
        new BuildInfo("Build001",     10,   1000,     6, 11.0f, 10.5f),
        new BuildInfo("Build002",    100,   1500,     6, 10.5f, 10.5f),
        new BuildInfo("Build003",   1000,   2000,     6, 10.0f, 10.5f),
        new BuildInfo("Build004",  10000,   2500,     6,  9.5f, 10.5f),
        new BuildInfo("Build005", 100000,   3000,     6,  9.0f, 10.5f),
        new BuildInfo("Build006",1000000,   3500,     6,  8.5f, 10.5f),
    };

    /// <summary>
    /// The first five yards cost 1000 and the last five cost 2000. The tile and wall tables below
    /// use the same price split.
    /// </summary>
    public static InteriorInfo[] INTERIOR_YARD_INFO = new InteriorInfo[]
    {
        new InteriorInfo("Yard000", 1000),
        new InteriorInfo("Yard001", 1000),
        new InteriorInfo("Yard002", 1000),
        new InteriorInfo("Yard003", 1000),
        new InteriorInfo("Yard004", 1000),
        new InteriorInfo("Yard005", 2000),
        new InteriorInfo("Yard006", 2000),
        new InteriorInfo("Yard007", 2000),
        new InteriorInfo("Yard008", 2000),
        new InteriorInfo("Yard009", 2000),
    };

    /// <summary>
    /// The tile rows must stay in INTERIOR_TILE order. Prices are 1000 for the first five and 2000
    /// for the last five.
    /// </summary>
    public static InteriorInfo[] INTERIOR_TILE_INFO = new InteriorInfo[]
    {
        new InteriorInfo("Tile000", 1000),
        new InteriorInfo("Tile001", 1000),
        new InteriorInfo("Tile002", 1000),
        new InteriorInfo("Tile003", 1000),
        new InteriorInfo("Tile004", 1000),
        new InteriorInfo("Tile005", 2000),
        new InteriorInfo("Tile006", 2000),
        new InteriorInfo("Tile007", 2000),
        new InteriorInfo("Tile008", 2000),
        new InteriorInfo("Tile009", 2000),
    };

    /// <summary>
    /// The wall rows must stay in INTERIOR_WALL order. Prices are 1000 for the first five and 2000
    /// for the last five.
    /// </summary>
    public static InteriorInfo[] INTERIOR_WALL_INFO = new InteriorInfo[]
    {
        new InteriorInfo("Wall000", 1000),
        new InteriorInfo("Wall001", 1000),
        new InteriorInfo("Wall002", 1000),
        new InteriorInfo("Wall003", 1000),
        new InteriorInfo("Wall004", 1000),
        new InteriorInfo("Wall005", 2000),
        new InteriorInfo("Wall006", 2000),
        new InteriorInfo("Wall007", 2000),
        new InteriorInfo("Wall008", 2000),
        new InteriorInfo("Wall009", 2000),
    };

    /// <summary>
    /// Constructor order is (name, key, over, size, pickPercent), and name and key are identical in
    /// every row. The lookup and path helpers only read the key, and a row's position is its
    /// furniture kind number. over is true only for the three carpets. Sizes are 3x3, 3x1 or 1x1,
    /// and pickPercent ranges from 30 to 80.
    /// </summary>
    public static FurnitureInfo[] INTERIOR_FURNITURE_INFO = new FurnitureInfo[]
    {
        new FurnitureInfo("FurnitureBed000", "FurnitureBed000", false, new Vector2(3.0f, 3.0f),  80),
        new FurnitureInfo("FurnitureBed001", "FurnitureBed001", false, new Vector2(3.0f, 3.0f),  80),
        new FurnitureInfo("FurnitureBed002", "FurnitureBed002", false, new Vector2(3.0f, 3.0f),  80),
        new FurnitureInfo("FurnitureCarpet000", "FurnitureCarpet000", true, new Vector2(3.0f, 3.0f),  50),
        new FurnitureInfo("FurnitureCarpet001", "FurnitureCarpet001", true, new Vector2(3.0f, 3.0f),  50),
        new FurnitureInfo("FurnitureCarpet002", "FurnitureCarpet002", true, new Vector2(3.0f, 3.0f),  50),
        new FurnitureInfo("FurnitureCase000", "FurnitureCase000", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase001", "FurnitureCase001", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase002", "FurnitureCase002", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase003", "FurnitureCase003", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase004", "FurnitureCase004", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase005", "FurnitureCase005", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase006", "FurnitureCase006", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureCase007", "FurnitureCase007", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureChair000", "FurnitureChair000", false, new Vector2(1.0f, 1.0f),  40),
        new FurnitureInfo("FurnitureChair001", "FurnitureChair001", false, new Vector2(1.0f, 1.0f),  40),
        new FurnitureInfo("FurnitureChair002", "FurnitureChair002", false, new Vector2(1.0f, 1.0f),  40),
        new FurnitureInfo("FurnitureChair003", "FurnitureChair003", false, new Vector2(1.0f, 1.0f),  40),
        new FurnitureInfo("FurnitureChair004", "FurnitureChair004", false, new Vector2(1.0f, 1.0f),  40),
        new FurnitureInfo("FurnitureChair005", "FurnitureChair005", false, new Vector2(1.0f, 1.0f),  60),
        new FurnitureInfo("FurnitureChair006", "FurnitureChair006", false, new Vector2(3.0f, 1.0f),  60),
        new FurnitureInfo("FurnitureChair007", "FurnitureChair007", false, new Vector2(3.0f, 1.0f),  60),
        new FurnitureInfo("FurnitureChair008", "FurnitureChair008", false, new Vector2(3.0f, 1.0f),  60),
        new FurnitureInfo("FurnitureDeck000", "FurnitureDeck000", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck001", "FurnitureDeck001", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck002", "FurnitureDeck002", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck003", "FurnitureDeck003", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck004", "FurnitureDeck004", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck005", "FurnitureDeck005", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck006", "FurnitureDeck006", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck007", "FurnitureDeck007", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDeck008", "FurnitureDeck008", false, new Vector2(3.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDesk000", "FurnitureDesk000", false, new Vector2(1.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureDesk001", "FurnitureDesk001", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureDesk002", "FurnitureDesk002", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureDisplay000", "FurnitureDisplay000", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDisplay001", "FurnitureDisplay001", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDisplay002", "FurnitureDisplay002", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureDisplay003", "FurnitureDisplay003", false, new Vector2(1.0f, 1.0f),  30),
        new FurnitureInfo("FurnitureSofa000", "FurnitureSofa000", false, new Vector2(1.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureSofa001", "FurnitureSofa001", false, new Vector2(1.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureSofa002", "FurnitureSofa002", false, new Vector2(3.0f, 1.0f),  70),
        new FurnitureInfo("FurnitureSofa003", "FurnitureSofa003", false, new Vector2(3.0f, 1.0f),  70),
    };

    /// <summary>
    /// NONE (-1) fails CheckFruitKind. APPLE to YAM (0 to 11) index FRUIT_INFO. Adding a fruit
    /// means adding a FRUIT_INFO row at the same position and raising FRUIT_KIND_MAX.
    /// </summary>
    public enum FRUITS
    {
        NONE = -1,
        APPLE = 0,
	    BANANA,
	    CARROT,
	    CHERRY,
	    GARLIC,
	    GRAPE,
	    KIWI,
	    MUSHROOM,
	    PEA,
	    PUMPKIN,
	    TOMATO,
	    YAM,
    };

    /// <summary>
    /// Values 0 to 5 are the stages with names and STAGE_INFO rows. INTRO, MAIN and COLLECT (6 to
    /// 8) are only accepted by CheckStageKindInclude. STAGES_NON (-1) fails both checks.
    /// </summary>
    public enum STAGES
    {
        STAGES_NON = -1,
        STAGES_MELLOWEEN = 0,
        STAGES_WOODIA,
        STAGES_BAMBABA,
        STAGES_WIZROCK,
        STAGES_GRAVEYAR,
        STAGES_DESERTVALLEY,
        STAGES_INTRO,
        STAGES_MAIN,
        STAGES_COLLECT,
    };

    /// <summary>
    /// The values run from NON (-1) through RAIN1 (0) up to END (9), in the order listed.
    /// </summary>
    public enum INTROSTATE
    {
        INTROSTATE_NON = -1,
        INTROSTATE_RAIN1 = 0,
        INTROSTATE_RAIN2,
        INTROSTATE_RUN,
        INTROSTATE_FIRE,
        INTROSTATE_ROTATION,
        INTROSTATE_ANIMAL1,
        INTROSTATE_ANIMAL2,
        INTROSTATE_JUMP,
        INTROSTATE_RESCUED,
        INTROSTATE_END
    };

    /// <summary>
    /// This enum has no null member. The nine tribes are 0 to 8, and MISSION_ANIMAL_INFO uses each
    /// of them.
    /// </summary>
    public enum ANIMALTRIBE
    {
        ANIMALTRIBE_MUSHROOM = 0,
        ANIMALTRIBE_SNAKE,
        ANIMALTRIBE_BOAR,
        ANIMALTRIBE_SHEEP,
        ANIMALTRIBE_TERUTERU,
        ANIMALTRIBE_CACTUS,
        ANIMALTRIBE_MOMO,
        ANIMALTRIBE_TREE,
        ANIMALTRIBE_DRAGON,
    };

    /// <summary>
    /// ATTRIBUTE_NULL (-1) fails CheckAttributeKind. RED, GREEN and BLUE are 0 to 2, matching
    /// ATTRIBUTE_INFO.
    /// </summary>
    public enum ATTRIBUTE
    {
        ATTRIBUTE_NULL = -1,
        ATTRIBUTE_RED = 0,
        ATTRIBUTE_GREEN,
        ATTRIBUTE_BLUE,
    };

    /// <summary>
    /// A mutable struct, so it is copied by value. Calling a setter on a copy, such as one returned
    /// from a method, leaves the original unchanged. Price is kept as a string, not a number.
    /// SetName's parameter is named key but writes _name.
    /// </summary>
    public struct ProductInfo 
    {
        private string _key;
        private string _name;
        private string _price;
        private int _kind;
        private int _count;

        public ProductInfo(string key, string name, string price, int kind, int count)
        {
            this._key   = key;
            this._name  = name;
            this._price = price;
            this._kind  = kind;
            this._count = count;
        }

        public string GetKey() { return this._key; }
        public void SetKey(string key) { this._key = key; }

        public string GetName() { return this._name; }
        public void SetName(string key) { this._name = key; }

        public string GetPrice() { return this._price; }
        public void SetPrice(string price) { this._price = price; }

        public int GetKind() { return this._kind; }
        public void SetKind(int kind) { this._kind = kind; }

        public int GetCount() { return this._count; }
        public void SetCount(int count) { this._count = count; }
    }

    /// <summary>
    /// Has no setters, so a row is fixed once it is constructed.
    /// </summary>
    public struct StageInfo 
    {
        private string name;
        private int    needHeart;
        private int    needPotion;

        public StageInfo(string aname, int aneedHeart, int aneedPotion)
        {
            this.name       = aname;
            this.needHeart  = aneedHeart;
            this.needPotion = aneedPotion;
        }

        public string GetName() { return this.name; }
        public int GetNeedHeart() { return this.needHeart; }
        public int GetNeedPotion() { return this.needPotion; }
    };

    /// <summary>
    /// Holds a display name plus a resource path, read through the two getters.
    /// </summary>
    public struct AttributeInfo 
    {
        private string name;
        private string image;
       
        public AttributeInfo(string aname, string aimage)
        {
            this.name        = aname;
            this.image       = aimage;
        }

        public string GetName() { return this.name; }
        public string GetImage() { return this.image; }
    };

    /// <summary>
    /// Pairs a level with the usePotion value for that level. Nothing here checks that level
    /// matches the row index; the ANIMAL_GROW rows simply keep them equal.
    /// </summary>
    public struct AnimalGrow
    {
        private int level;
        private int usePotion;
       
        public AnimalGrow(int alevel, int ausePotion)
        {
            this.level      = alevel;
            this.usePotion = ausePotion;
        }

        public int GetLevel() { return this.level; }
        public int GetUsePotion() { return this.usePotion; }
    };

    /// <summary>
    /// All fields are set only by the constructor and exposed read-only. prefebs holds the resource
    /// path passed as aprefabs.
    /// </summary>
    public struct MissionAnimalInfo
    {
        private string name;
        private string prefebs;
        private bool   appearMission;
        private int    appearStar;
        private int    appearPer;
        private int    appearLevel;
        private int    mergePer;

        private STAGES stage;
        private FRUITS fruit;
        private int    fruitCnt;

        private ANIMALTRIBE tribe;
        private ATTRIBUTE   attribute;

        private int power;
        private int heal;
        private int health;
        private int comboPer;
        private int price;

        /// <summary>
        /// Takes 17 positional arguments, and many are same-typed ints. Swapping two of them in a
        /// table row still compiles, so the rows must follow this order exactly.
        /// </summary>
        public MissionAnimalInfo(
            string   aname, string aprefabs, bool aappearMission, int aappearStar, int aappearPer, int aappearLevel, int amergePer, 
            STAGES   astage, FRUITS afruit, int afruitCnt,
            ANIMALTRIBE atribe, ATTRIBUTE aattribute,
            int apower, int aheal, int ahealth, int acomboPer, int aprice)
        {
            this.name       = aname;
            this.prefebs    = aprefabs;
            this.appearMission  = aappearMission;
            this.appearStar = aappearStar;
            this.appearPer  = aappearPer;
            this.appearLevel    = aappearLevel;
            this.mergePer = amergePer;

            this.stage    = astage;
            this.fruit    = afruit;
            this.fruitCnt = afruitCnt;

            this.tribe = atribe;
            this.attribute = aattribute;

            this.power   = apower;
            this.heal    = aheal;
            this.health  = ahealth;
            this.comboPer = acomboPer;
            this.price   = aprice;
       }

        public string GetName() { return this.name; }
        public string GetPrefebs() { return this.prefebs; }
        public bool GetAppearMission() { return this.appearMission; }
        public int GetAppearStar() { return this.appearStar; }
        public int GetAppearLevel() { return this.appearLevel; }
        public int GetAppearPer() { return this.appearPer; }
        public int GetMergePer() { return this.mergePer; }

        public STAGES GetStage() { return this.stage; }
        public FRUITS GetFruit() { return this.fruit; }
        public int    GetFruitCnt() { return this.fruitCnt; }

        public ANIMALTRIBE GetTribe() { return this.tribe; }
        public ATTRIBUTE   GetAttribute() { return this.attribute; }

        public int GetPower() { return this.power; }
        public int GetHeal() { return this.heal; }
        public int GetHealth() { return this.health; }
        public int GetComboPer() { return this.comboPer; }
        public int GetPrice() { return this.price; }
    };

    /// <summary>
    /// over, size and pickPercent are read through GetOver, GetSize and GetPickPer. Name and key
    /// are stored separately, even though the table gives them the same text.
    /// </summary>
    public struct FurnitureInfo
    {
        private string name;
        private string key;
        private bool   over;
        private Vector2 size;
        private int    pickPercent;

        public FurnitureInfo(
            string aname, string akey, bool aover, Vector2 asize, 
            int    apickPercent)
        {
            this.name           = aname;
            this.key            = akey;
            this.over           = aover;
            this.size           = asize;
            this.pickPercent    = apickPercent;
        }

        public string GetName() { return this.name; }
        public string GetKey() { return this.key; }
        public bool   GetOver() { return this.over; }
        public Vector2 GetSize() { return this.size; }
        public int    GetPickPer() { return this.pickPercent; }
    };

    /// <summary>
    /// startX and startY are floats, while size is an int, so they can hold half-step offsets such
    /// as 11.5.
    /// </summary>
    public struct BuildInfo
    {
        private string name;
        private int    star;
        private int    price;
        private int    size;
        private float  startX;
        private float  startY;

        public BuildInfo(
            string aname, int astar, int aprice, int asize, float astartX, float astartY)
        {
            this.name       = aname;
            this.star       = astar;
            this.price      = aprice;
            this.size       = asize;
            this.startX     = astartX;
            this.startY     = astartY;
        }

        public string GetName() { return this.name; }
        public int    GetStar() { return this.star; }
        public int    GetPrice() { return this.price; }
        public int    GetSize() { return this.size; }
        public float  GetStartX() { return this.startX; }
        public float  GetStartY() { return this.startY; }
    };

    /// <summary>
    /// Shared by the yard, tile and wall tables: just a name and a price.
    /// </summary>
    public struct InteriorInfo
    {
        private string  name;
        private int     price;

        public InteriorInfo(
			string aname, int aprice)
        {
            this.name       = aname;
            this.price      = aprice;
        }

        public string GetName() { return this.name; }
        public int    GetPrice() { return this.price; }
    }

    /// <summary>
    /// Links a fruit name to the stage that GetFruitStage reports for it.
    /// </summary>
    public struct FruitInfo
    {
        private string name;
        private STAGES stage;

        public FruitInfo(
			string aname, STAGES astage)
        {
            this.name       = aname;
            this.stage      = astage;
        }

        public string GetName() { return this.name; }
        public STAGES GetStage() { return this.stage; }
    }

    /// <summary>
    /// A half-open check, [0, 3). ATTRIBUTE_NULL (-1) returns false, and so does any int cast to
    /// ATTRIBUTE outside 0 to 2.
    /// </summary>
    public static bool CheckAttributeKind(Common.ATTRIBUTE attr)
    {
        if(
            Common.ATTRIBUTE_KIND_MIN <= (int)attr && 
            (int)attr < Common.ATTRIBUTE_KIND_MAX)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A half-open check, [0, 12). NONE (-1) returns false, YAM (11) returns true, and a cast value
    /// of 12 returns false.
    /// </summary>
    public static bool CheckFruitKind(Common.FRUITS fruit)
    {
        if( 
            Common.FRUIT_KIND_MIN <= (int)fruit && 
            (int)fruit < Common.FRUIT_KIND_MAX )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The range check guards the array index. For example, KIWI (6) reads FRUIT_INFO[6] and
    /// returns STAGES_BAMBABA, while NONE returns STAGES_NON.
    /// </summary>
    public static Common.STAGES GetFruitStage(Common.FRUITS fruit)
    {
        if(CheckFruitKind(fruit) == true)
        {
            return Common.FRUIT_INFO[(int)fruit].GetStage();
        }
        return Common.STAGES.STAGES_NON;
    }
    
    /// <summary>
    /// Computes base × (1 + 0.2 × level). For example, kind 0 has power 9, so at level 5 this gives
    /// 9 × 5 × 0.2 + 9 = 18. Kind is range-checked and returns 0 when invalid, but level is not
    /// checked: level -5 gives 0. The int cast truncates the float.
    /// </summary>
    public static int GetAnimalPower(int kind, int level)
    {
        if(Common.CheckMissionAnimalKind(kind) == true)
        {
            float basePower = Common.MISSION_ANIMAL_INFO[kind].GetPower();
            float calcPower = (basePower * level) * Common.PET_LEVEL_INC_PER + basePower;
            return (int)calcPower;      
        }
        return 0;
    }

    /// <summary>
    /// Uses the same growth formula as power. For example, kind 0 has heal 2, so at level 3 this
    /// gives 2 × 3 × 0.2 + 2 = 3.2, which truncates to 3.
    /// </summary>
    public static int GetAnimalHeal(int kind, int level)
    {
        if(Common.CheckMissionAnimalKind(kind) == true)
        {
            float baseHeal = Common.MISSION_ANIMAL_INFO[kind].GetHeal();
            float calcHeal = (baseHeal * level) * Common.PET_LEVEL_INC_PER + baseHeal;
            return (int)calcHeal;      
        }
        return 0;
    }

    /// <summary>
    /// Uses the same growth formula. For example, kind 0 has health 50, so at level 3 this gives 50
    /// × 3 × 0.2 + 50 = 80.
    /// </summary>
    public static int GetAnimalHealth(int kind, int level)
    {
        if(Common.CheckMissionAnimalKind(kind) == true)
        {
            float baseHealth = Common.MISSION_ANIMAL_INFO[kind].GetHealth();
            float calcHealth = (baseHealth * level) * Common.PET_LEVEL_INC_PER + baseHealth;
            return (int)calcHealth;      
        }
        return 0;
    }

    /// <summary>
    /// A half-open check, [0, 3): only slots 0, 1 and 2 pass.
    /// </summary>
    public static bool CheckAnimalAssign(int num)
    {
        if(Common.PET_ASSIGN_MIN <= num && num < Common.PET_ASSIGN_MAX)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The lower bound is the literal 0 and the upper bound is PET_ENEMY_MAX (1), so only 0 returns
    /// true.
    /// </summary>
    public static bool CheckAnimalEnemy(int num)
    {
        if(0 <= num && num < Common.PET_ENEMY_MAX)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A half-open check, [0, 10): counts 0 to 9 pass, and NULL (-1) fails.
    /// </summary>
    public static bool CheckBattleCircleCnt(int cnt)
    {
        if(
            Common.BATTLE_RHYTHM_CIRCLE_MIN <= cnt &&
            cnt < Common.BATTLE_RHYTHM_CIRCLE_MAX)
        {
            return true;
        }
        return false;
    }

	// Use this for initialization
	void Start () 
    {

    }
	
    // Update is called once per frame
	void Update () 
    {

    }

    /// <summary>
    /// This is shared static state. Every call to GetTimestampLocal overwrites it, so it only holds
    /// the span from the most recent call.
    /// </summary>
    public static TimeSpan timeSpan;

    /// <summary>
    /// Returns fractional seconds as a double, and also stores the span in timeSpan as a side
    /// effect.
    /// </summary>
    public static double GetTimestampLocal()
    {
        // DateTime.Now is already Local, so ToLocalTime leaves it unchanged. The epoch value has
        // Unspecified kind, which ToLocalTime treats as UTC and shifts into local time. Both sides
        // therefore carry the local offset, and the difference approximates seconds since the Unix
        // epoch.
        timeSpan = (DateTime.Now.ToLocalTime() - (new DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime());
        return timeSpan.TotalSeconds;
    }

    //指定したデータが最小と最大の間にあるかを調べて
    //デフォルトと 同じか　最小か　最大を返す
    public static float safeDataFloat(float data, float min, float max)
    {
        // min is tested first. For example, (120, 0, 100) returns 100 and (-5, 0, 100) returns 0.
        // If min is greater than max, values below min return min and values above max return max.
        // NaN fails both tests and is returned unchanged.
        if(data < min) { return min; }
        if(data > max) { return max; }
        return data;
    }

    //指定したデータを増減して
    //デフォルトと 同じか　最小か　最大を返す
    public static float safeDataFloatInc(float data, float min, float max, float inc )
    {
        // Adds first and clamps afterwards, so a negative inc also works as a decrease. For
        // example, 99.5 + 1 within 0 to 100 clamps to 100.
        data += inc;
        data = Common.safeDataFloat(data, min, max);
        return data;
    }

    //指定したデータを増減して
    //デフォルトと 同じか　最小か　最大を返す
    public static float safeDataFloatDec (float data, float min, float max, float dec )
    {
        // Subtracts and then clamps. For example, 0.4 - 1 within 0 to 100 returns 0.
        data -= dec;
        data = Common.safeDataFloat(data, min, max);
        return data;
    }

    //指定したデータが最小と最大の間にあるかを調べて
    public static bool checkDataFloat(float data, float min, float max)
	{
		// Both bounds are exclusive, unlike the inclusive clamp in safeDataFloat. For example, (0,
		// 0, 100) and (100, 0, 100) both return false, while (50, 0, 100) returns true.
		if((min < data) && (data < max))
		{
			return true;
		}
		return false;
	}

    //指定したデータが最小と最大の間にあるかを調べて
    //デフォルトと 同じか　最小か　最大を返す
    public static int safeDataInt(int data, int min, int max)
    {
        // The int twin of safeDataFloat, also inclusive, with min tested first. For example, (7,
        // 0, 5) returns 5.
        if(data < min) { return min; }
        if(data > max) { return max; }
        return data;
    }

    //指定したデータを増減して
    //デフォルトと 同じか　最小か　最大を返す
    public static int safeDataIntInc(int data, int min, int max, int inc )
    {
        // The addition happens before the clamp. In C#'s default unchecked context, a sum past
        // int.MaxValue wraps to a negative number, which then clamps to min.
        data += inc;
        data = Common.safeDataInt(data, min, max);
        return data;
    }

    //指定したデータを増減して
    //デフォルトと 同じか　最小か　最大を返す
    public static int safeDataIntDec (int data, int min, int max, int dec )
    {
        // Subtract, then clamp. For example, (2, 0, 10, 5) gives -3, which clamps to 0.
        data -= dec;
        data = Common.safeDataInt(data, min, max);
        return data;
    }

    //指定したデータを増減して
    //デフォルトと 同じか　最小か　最大を返す
    public static int safeDataIntIncPer(int data, int min, int cnt, float per )
    {
        // Computes data + data × cnt × per in float, the same growth shape as the GetAnimal*
        // helpers, then truncates to int. For example, (100, min 0, cnt 3, per 0.2) gives 100 + 60
        // = 160. Only the lower bound is applied; there is no max.
        float defData = 0.0f;
        float calcData = 0.0f;
        int   setData = 0;
        calcData = cnt;
        defData  = data;
        calcData = defData + (defData * calcData) * per;
        setData = (int)calcData;
        // Any result below min is raised to min. For example, data -10 with cnt 3 and per 0.2
        // gives -16, which returns min.
        return (setData >= min) ? setData : min;
    }


    /// <summary>
    /// Interpolates linearly from sval at time start to eval at time end, evaluated at time now.
    /// The early returns are checked in order, and the first one that matches decides the result.
    /// </summary>
    public static int safeDataIntAim(int sval, int eval, float start, float end, float now)
    {
        // A negative endpoint returns 0, whatever the times are.
        if(sval < 0)                                        { return 0; }
        if(eval < 0)                                        { return 0; }
        // Equal endpoints return eval, before any time is examined.
        if(sval == eval)                                    { return eval; }
        if(end <= now)                                      { return eval; }
        if(start >= now)                                    { return sval; }
        if(start >= end)                                    { return sval; }
        // By this point start < now < end, so all is positive and the division below cannot be by
        // zero.
        float all = end - start;
        float remaining = end - now;
        // percent is the share of time still remaining: 1 at start and 0 at end.
        float percent = (remaining/all);
        float minVal = (sval < eval) ? sval : eval;
        float maxVal = (sval < eval) ? eval : sval;
        // Picks the direction of travel. For sval 10 and eval 50 with start 0, end 10 and now 4:
        // percent is 0.6, weight is 0.4, and the result is 10 + 40 × 0.4 = 26. Reversed, with sval
        // 50 and eval 10, weight is 0.6 and the result is 10 + 24 = 34.
        float weight = (sval < eval) ? 1.0f - percent : percent;
        var  range = maxVal - minVal;
        var  offset = range * weight;
        var  ans = offset + minVal;
        // The cast truncates toward zero, so any fractional part of the interpolated value is
        // dropped.
        return (int)ans;
    }

    /// <summary>
    /// A half-open check, [0, 6): only the six playable stages pass. INTRO, MAIN, COLLECT and
    /// STAGES_NON fail.
    /// </summary>
    public static bool CheckStageKind(STAGES stage)
    {
        if( Common.STAGE_KIND_MIN <= (int)stage && 
            (int)stage < Common.STAGE_KIND_MAX )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The same check with an upper bound of 9, so INTRO, MAIN and COLLECT (6 to 8) also pass,
    /// while STAGES_NON still fails.
    /// </summary>
    public static bool CheckStageKindInclude(STAGES stage)
    {
        if( Common.STAGE_KIND_MIN <= (int)stage && 
            (int)stage < Common.STAGE_KIND_INCLUDE )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// STAGES_GRAVEYAR maps to the "Graveyard" constant. STAGES_NON, and any int cast to STAGES
    /// outside 0 to 8, return "none".
    /// </summary>
    public static string GetStageKindName(Common.STAGES stage)
    {
        switch(stage)
        {
        case Common.STAGES.STAGES_MELLOWEEN:    return Common.STAGE_NAME_MELLOWEEN;
        case Common.STAGES.STAGES_WOODIA:       return Common.STAGE_NAME_WOODIA;
        case Common.STAGES.STAGES_BAMBABA:      return Common.STAGE_NAME_BAMBABA;
        case Common.STAGES.STAGES_WIZROCK:      return Common.STAGE_NAME_WIZROCK;
        case Common.STAGES.STAGES_GRAVEYAR:     return Common.STAGE_NAME_GRAVEYARD;
        case Common.STAGES.STAGES_DESERTVALLEY: return Common.STAGE_NAME_DESERTVALLEY;
        case Common.STAGES.STAGES_INTRO:        return Common.STAGE_NAME_INTRO;
        case Common.STAGES.STAGES_MAIN:         return Common.STAGE_NAME_MAIN;
        case Common.STAGES.STAGES_COLLECT:      return Common.STAGE_NAME_COLLECT;
        }
        return "none";
    }

	/// <summary>
	/// Takes a plain int, not FRUITS, and accepts 0 to 5.
	/// </summary>
	public static bool CheckMissionFruitKind(int num)
	{
		if(Common.FRUIT_MISSION_KIND_MIN <= num && num < Common.FRUIT_MISSION_KIND_MAX )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A half-open check, [0, 42). This is the only guard before the GetAnimal* helpers index
	/// MISSION_ANIMAL_INFO.
	/// </summary>
	public static bool CheckMissionAnimalKind(int num)
	{
		if(Common.MISSION_ANIMAL_MIN <= num && num < Common.MISSION_ANIMAL_MAX )
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// A half-open check, [0, 7), matching the seven INTERIOR_BUILD_INFO rows.
    /// </summary>
    public static bool CheckInteriorBuildNum(int num)
    {
        if(Common.HOUSE_INTERIOR_BUILD_KIND_MIN <= num && num < Common.HOUSE_INTERIOR_BUILD_KIND_MAX )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Joins a fixed folder with the row's name. For example, 2 gives
    /// "Image/House/Builds/Build002". Out-of-range input returns null, so callers need to handle
    /// null.
    /// </summary>
    public static string GetInteriorKindBuildImage(int num)
    {
        if(Common.CheckInteriorBuildNum(num) == true)
        {
            return "Image/House/Builds/" + Common.INTERIOR_BUILD_INFO[num].GetName();
        }
        return null;
    }



    /// <summary>
    /// A half-open check, [0, 20). NULL (-1) fails.
    /// </summary>
    public static bool CheckPetCollectNum(int num)
    {
        if(Common.COLLECT_PET_MIN <= num && num < Common.COLLECT_PET_MAX )
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Both bounds are exclusive, so only levels 1 to 19 pass; 0 and 20 are rejected.
    /// </summary>
    public static bool CheckPetMergeLevel(int level)
    {
        if(Common.PET_MERGE_LEVEL_MIN < level && level < Common.PET_MERGE_LEVEL_MAX )
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// A half-open check, [0, 20). COLLECT_FURNITURE_NULL (-1) fails.
    /// </summary>
    public static bool CheckFurnitureCollectNum(int num)
    {
        if(Common.COLLECT_FURNITURE_MIN <= num && num < Common.COLLECT_FURNITURE_MAX )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A half-open check, [0, 43), covering every INTERIOR_FURNITURE_INFO row.
    /// </summary>
    public static bool CheckFurnitureKindNum(int num)
    {
        if(Common.HOUSE_INTERIOR_FURNITURE_KIND_MIN <= num && num < Common.HOUSE_INTERIOR_FURNITURE_KIND_MAX )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans the rows in order, comparing keys with case-sensitive string equality, and returns the
    /// first match. For example, "FurnitureChair000" returns 14. An unknown or null name matches
    /// nothing and returns -1.
    /// </summary>
    public static int GetFurnitureKindNum(string name)
    {
        for(int i = Common.HOUSE_INTERIOR_FURNITURE_KIND_MIN; i < Common.HOUSE_INTERIOR_FURNITURE_KIND_MAX; i++)
        {
            if(name == Common.INTERIOR_FURNITURE_INFO[i].GetKey())
            {
                return i;
            }
        }
        return Common.HOUSE_INTERIOR_FURNITURE_KIND_NULL;
    }

    /// <summary>
    /// The reverse of GetFurnitureKindNum: a valid kind returns its key, and an invalid kind
    /// returns null.
    /// </summary>
    public static string GetfurnitureKindName(int kind)
    {
        if(Common.CheckFurnitureKindNum(kind) == true)
        {
            return Common.INTERIOR_FURNITURE_INFO[kind].GetKey();
        }
        return null;
    }

    /// <summary>
    /// Prefixes the key with the image folder. For example, kind 0 gives
    /// "Image/House/Furnitures/FurnitureBed000". Invalid kinds return null.
    /// </summary>
    public static string GetFurnitureKindImage(int kind)
    {
        if(Common.CheckFurnitureKindNum(kind) == true)
        {
            return "Image/House/Furnitures/" + Common.INTERIOR_FURNITURE_INFO[kind].GetKey();
        }
        return null;
    }

    /// <summary>
    /// Same key lookup as the image path but with the prefab folder. For example, kind 3 gives
    /// "Prefabs/House/Furnitures/FurnitureCarpet000".
    /// </summary>
    public static string GetFurnitureKindPrefabs(int kind)
    {
        if(Common.CheckFurnitureKindNum(kind) == true)
        {
            return "Prefabs/House/Furnitures/" + Common.INTERIOR_FURNITURE_INFO[kind].GetKey();
        }
        return null;
    }

    /// <summary>
    /// A valid kind returns its pickPercent; for example, 3 returns 50. An invalid kind returns 100
    /// rather than 0.
    /// </summary>
    public static int GetFurnitureKindPickPercent(int num)
    {
        if(Common.CheckFurnitureKindNum(num) == true)
        {
            return Common.INTERIOR_FURNITURE_INFO[num].GetPickPer();
        }
        return 100;
    }
}
