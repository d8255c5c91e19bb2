/*
 * Runs a turn-based pet battle as a state machine that Update advances once per frame, pausing
 * between steps by comparing Time.time with a stored timestamp. ReadyBattle builds both sides from
 * CommonData and hides them. ReadyBattleAlly and ReadyBattleEnemy then show the models, and
 * StartBattle begins a countdown that leads into repeated turns. Each turn opens with a rhythm
 * phase: outside code reports every circle through SetRhythmScale and SetRhythmEnd, and hits whose
 * circle color matches a pet's attribute raise that pet's combo count, which scales its attack and
 * heal. Enemies attack, then allies attack, then both sides heal, until one side has no living
 * pet.
 */
using UnityEngine;

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Health multiplier for enemies, applied once in RefreshEnemy with truncation: a base health
    /// of 101 becomes (int)151.5, that is 151.
    /// </summary>
    public static readonly float BATTLE_ENEMY_ADVANTAGE_ENERGY = 1.5f;
    /// <summary>
    /// Bounds for the random gap between rhythm circles drawn in Update. With both set to 0.6,
    /// every draw yields 0.6 seconds.
    /// </summary>
    public static readonly float BATTLE_RHYTHM_TIME_MIN = 0.6f;
    public static readonly float BATTLE_RHYTHM_TIME_MAX = 0.6f;
    public static readonly float BATTLE_AIM_TIME = 0.7f;
    /// <summary>
    /// Seconds each combat step waits after battleActionTime before it acts. Every state from the
    /// rhythm wrap-up through win and lose uses it.
    /// </summary>
    public static readonly float BATTLE_ACTION_TIME = 0.7f;
    public static readonly float BATTLE_SHORT_TIME = 0.5f;
    /// <summary>
    /// Success window for a circle's scale, checked as MIN &lt;= scale &lt; MAX. A scale of 0.8 or
    /// 1.0 counts as a hit; 1.2 does not.
    /// </summary>
    public static readonly float BATTLE_CIRCLE_SUCCESS_MIN = 0.8f;
    public static readonly float BATTLE_CIRCLE_SUCCESS_MAX = 1.2f;
    /// <summary>
    /// Fraction of maximum health below which an enemy shows its anger particle and earns one extra
    /// attack per turn. For example, 25 of 100 health gives 0.25, which qualifies.
    /// </summary>
    public static readonly float BATTLE_ANGER_PER = 0.3f;

    private StagePanels stagePanels;
    private GameObject characterPlayer;
    private GameObject secretCaveBattleFocus;
    /// <summary>
    /// Root of the battle scene, and the parent of every pet model. Start moves it onto
    /// SecretCaveBattleFocus when that object exists.
    /// </summary>
    public GameObject battleBase = null;
    /// <summary>
    /// World pose the player character takes during battle, applied by RefreshPlayer. battleBaseEnd
    /// is the pose applied after a win or a loss.
    /// </summary>
    public GameObject battleBaseMe = null;
    /// <summary>
    /// Transforms handed to CommonData.unitPositionTrsf. battleBaseCamera is used once fighting
    /// starts, and battleEnemyCamera while preparing and after the result.
    /// </summary>
    public GameObject battleBaseCamera = null;
    public GameObject battleEnemyCamera = null;
    public GameObject battleBaseEnd = null;

    public GameObject attackEffect = null;
    public GameObject damageEffect = null;
    public GameObject healingEffect = null;

    /// <summary>
    /// Indexed by (int)petAttribute to skin each slot's attribute icon, so its entries must follow
    /// the order of Common.ATTRIBUTE.
    /// </summary>
    public Material[] attributeMaterial = new Material[Common.ATTRIBUTE_KIND_MAX];
    /// <summary>
    /// Update relies on declaration order. The countdown states advance with battleStatus++, so
    /// WAIT_3 through RHYTHM_START must stay consecutive. STATUS_NULL has no case in Update, which
    /// leaves the machine idle.
    /// </summary>
    public enum BATTLE_STATUS { STATUS_NULL = -1,
        STATUS_WAIT_3,
        STATUS_WAIT_2,
        STATUS_WAIT_1,
        STATUS_WAIT_0,
        STATUS_START,
        STATUS_RHYTHM_START,
        STATUS_RHYTHM_ENABLE,
        STATUS_RHYTHM_ETC,
        STATUS_ENEMY_ATTACK_INIT,
        STATUS_ENEMY_ATTACK_INIT_ANGER,
        STATUS_ENEMY_ATTACK_TARGET,
        STATUS_ENEMY_ATTACK,
        STATUS_ENEMY_HEAL_TARGET,
        STATUS_ENEMY_HEAL,
        STATUS_ALLY_ATTACK_INIT,
        STATUS_ALLY_ATTACK_TARGET,
        STATUS_ALLY_ATTACK,
        STATUS_ALLY_HEAL_TARGET,
        STATUS_ALLY_HEAL,
        STATUS_WIN,
        STATUS_LOSE,
        STATUS_END };
    /// <summary>
    /// StartBattle is the only shown method that moves this into a running state; ReadyBattle sets
    /// it to NULL and EndBattle to END.
    /// </summary>
    private BATTLE_STATUS battleStatus = BATTLE_STATUS.STATUS_NULL;

    /// <summary>
    /// Time.time when StartBattle ran. The countdown states measure whole seconds from it.
    /// </summary>
    private float battleStartTime = 0;
    /// <summary>
    /// Incremented at each RHYTHM_START, so the first turn is 1; ReadyBattle resets it to 0.
    /// </summary>
    private int battleTurnCnt = 0;
    /// <summary>
    /// Slot indices of the enemy and the ally currently acting. Each side's loop advances its own
    /// index until Common.CheckAnimalEnemy or Common.CheckAnimalAssign rejects it.
    /// </summary>
    private int battleEnemyAttackOrder = 0;
    private int battleAllyAttackOrder = 0;
    /// <summary>
    /// Time.time of the last step change. Gated states wait BATTLE_ACTION_TIME beyond it.
    /// </summary>
    private float battleActionTime = 0;

    /// <summary>
    /// rhythmCnt counts the circles shown this turn and rhythmComboCnt the circles judged as hits.
    /// rhythmComboStop ends the rhythm phase after the first miss.
    /// </summary>
    private int rhythmCnt = 0;
    private int rhythmComboCnt = 0;
    private bool rhythmComboStop = false;
    /// <summary>
    /// Time at which circle 0 appears. Circle n appears once Time.time passes rhythmStartTime +
    /// rhythmDuringTime * n.
    /// </summary>
    private float rhythmStartTime = 0;
    private float rhythmDuringTime = 1f;
    /// <summary>
    /// Per-circle enemy data. Enemy colors are rolled in ReadyBattle, and enemy order there and at
    /// each RHYTHM_START. The enemy scale holds the pre-rolled outcome: 0.8 for a hit, 0 for a
    /// miss.
    /// </summary>
    private Common.ATTRIBUTE[] rhythmEnemyColor = new Common.ATTRIBUTE[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    private int[] rhythmEnemyOrder = new int[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    private float[] rhythmEnemyScale = new float[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    private bool[] rhythmEnemyEnd = new bool[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    /// <summary>
    /// Per-circle player data. Colors are rolled once per battle and shown as button images, and
    /// order picks the button each circle uses. Scale starts at 2 until SetRhythmScale updates it,
    /// and End turns true when SetRhythmEnd marks the circle resolved.
    /// </summary>
    private Common.ATTRIBUTE[] rhythmAllyColor = new Common.ATTRIBUTE[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    private int[] rhythmAllyOrder = new int[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    private float[] rhythmAllyScale = new float[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    private bool[] rhythmAllyEnd = new bool[Common.BATTLE_RHYTHM_CIRCLE_MAX];
    /// <summary>
    /// Camera transform at whose position TouchRhythm plays its sound.
    /// </summary>
    private Transform cameraTrsf = null;

    /// <summary>
    /// One battle slot, ally or enemy. petHealth is maximum health and petHealthAim current health;
    /// petPower and petHeal are base values, and their Aim fields hold this turn's values after
    /// combos. Being a struct, it must be changed through the array element, as
    /// battleEnemy[i].field = value, because changes made to a copy in a local are lost.
    /// </summary>
    public struct BattleAnimalInfo
    {
        public GameObject center;
        public GameObject name;
        public GameObject attributeIcon;
        public GameObject attributeText;
        public GameObject healthValue;
        public GameObject healthFrame;
        public GameObject healthText;
        public GameObject powerText;
        public GameObject healText;
        public GameObject angerParticle;
        public GameObject petObject;
        public int petNum;
        public int petKind;
        public string petName;
        public int petLevel;
        public int petPower;
        public int petPowerAim;
        public int petHeal;
        public int petHealAim;
        public int petHealth;
        public int petHealthAim;
        public Common.ATTRIBUTE petAttribute;
        /// <summary>
        /// comboAim counts this turn's hits on circles matching petAttribute. target is the
        /// opponent slot picked for this attack, and angerAttack records that the extra low-health
        /// attack was used this turn.
        /// </summary>
        public int comboAim;
        public int target;
        public bool angerAttack;

        /// <summary>
        /// Finds this slot's scene objects by name plus a three-digit index, for example
        /// "BattleBaseEnemy" + "002", on the first build. It destroys any pet model left from an
        /// earlier battle so that building again does not stack models.
        /// </summary>
        public void InitBattle(string kind, int num)
        {
            // Found on the first build only: the objects an earlier battle hid cannot be found by
            // name again.
            if(center == null)
            {
                center = GameObject.Find("BattleBase" + kind + num.ToString("d3"));
                name = GameObject.Find("BattleName" + kind + num.ToString("d3"));
                attributeIcon = GameObject.Find("BattleAttributeIcon" + kind + num.ToString("d3"));
                attributeText = GameObject.Find("BattleAttributeText" + kind + num.ToString("d3"));
                healthValue = GameObject.Find("BattleHealthValue" + kind + num.ToString("d3"));
                healthFrame = GameObject.Find("BattleHealthFrame" + kind + num.ToString("d3"));
                healthText = GameObject.Find("BattleHealthText" + kind + num.ToString("d3"));
                powerText = GameObject.Find("BattlePowerText" + kind + num.ToString("d3"));
                healText = GameObject.Find("BattleHealText" + kind + num.ToString("d3"));
                angerParticle = GameObject.Find("BattleAngerParticle" + kind + num.ToString("d3"));
            }

            // SetActive(false) hides the old model at once, since Destroy takes effect only at the
            // end of the frame.
            if(petObject != null)
            {
                petObject.SetActive(false);
                Destroy(petObject.gameObject);
                petObject = null;
            }
            // Blank stats; RefreshAlly and RefreshEnemy overwrite them right after this call.
            petNum = Common.COLLECT_PET_NULL;
            petKind = Common.MISSION_ANIMAL_MIN;
            petName = string.Empty;
            petLevel = 1;
            petPower = 0;
            petPowerAim = 0;
            petHeal = 0;
            petHealAim = 0;
            petHealth = 0;
            petHealthAim = 0;
            comboAim = 0;
            target = Common.PET_ASSIGN_NULL;
            angerAttack = false;
        }
    }
    /// <summary>
    /// Ally slots are filled from the pets CommonData reports in use, and enemy slots from the
    /// current stage. The array index is the slot number that target stores.
    /// </summary>
    public BattleAnimalInfo[] battleAnimal = new BattleAnimalInfo[Common.PET_ASSIGN_MAX];
    public BattleAnimalInfo[] battleEnemy = new BattleAnimalInfo[Common.PET_ENEMY_MAX];

    /// <summary>
    /// One AudioSource carries every battle cue, so assigning a new clip and calling Play cuts off
    /// the cue before it.
    /// </summary>
    AudioSource menuAudioSource;
    public AudioClip readySound;
    public AudioClip wrongSound;
    public AudioClip attackSound;
    public AudioClip healSound;
    public AudioClip dieSound;
    public AudioClip battleCircleSound;
    public AudioClip battleTripleSound;

    /// <summary>
    /// Looks up scene objects by name once. If StagePanels or CharacterCamera is missing,
    /// GetComponent is called on null and throws; SecretCaveBattleFocus is optional.
    /// </summary>
    void Start()
    {
        stagePanels = GameObject.Find("StagePanels").GetComponent<StagePanels>();
        characterPlayer = GameObject.Find("CharacterPlayer");
        secretCaveBattleFocus = GameObject.Find("SecretCaveBattleFocus");
        // When the focus object exists, its position and rotation replace the battle root's, so
        // the arena sits at that spot.
        if(secretCaveBattleFocus != null)
        {
            battleBase.transform.position = secretCaveBattleFocus.transform.position;
            battleBase.transform.localEulerAngles = secretCaveBattleFocus.transform.localEulerAngles;
        }
    
        menuAudioSource = this.GetComponent<AudioSource>();
        cameraTrsf = GameObject.Find("CharacterCamera").GetComponent<Transform>();
    }
    
    // Update is called once per frame
    void Update()
    {
        // Each frame runs one case. Gated cases return early until BATTLE_ACTION_TIME has passed
        // since battleActionTime, so consecutive combat steps are at least 0.7 seconds apart.
        switch (battleStatus)
        {
            // Countdown: each state waits for its whole second since StartBattle, shows the next
            // digit and steps to the next enum value. "3" appears after 1 second and "0" after 4,
            // and the first turn begins after 5.
            case BATTLE_STATUS.STATUS_WAIT_3:
                if(battleStartTime + 1f < Time.time)
                {
                    battleStatus++;
                    stagePanels.BattleInputMsg("3");
                }
                break;
            case BATTLE_STATUS.STATUS_WAIT_2:
                if (battleStartTime + 2f < Time.time)
                {
                    battleStatus++;
                    stagePanels.BattleInputMsg("2");
                }
                break;
            case BATTLE_STATUS.STATUS_WAIT_1:
                if (battleStartTime + 3f < Time.time)
                {
                    battleStatus++;
                    stagePanels.BattleInputMsg("1");
                }
                break;
            case BATTLE_STATUS.STATUS_WAIT_0:
                if (battleStartTime + 4f < Time.time)
                {
                    battleStatus++;
                    stagePanels.BattleInputMsg("0");
                }
                break;
            case BATTLE_STATUS.STATUS_START:
                if (battleStartTime + 5f < Time.time)
                {
                    battleStatus++;
                }
                break;
            // Turn setup, done in a single frame. It resets the per-turn counters, rerolls circle
            // order and the enemy outcomes, and clears both sides' combos and per-turn stats.
            case BATTLE_STATUS.STATUS_RHYTHM_START:
                battleStatus = BATTLE_STATUS.STATUS_RHYTHM_ENABLE;
                battleTurnCnt++;
                battleEnemyAttackOrder = 0;
                battleAllyAttackOrder = 0;
                battleActionTime = 0;
                rhythmCnt = 0;
                rhythmComboCnt = 0;
                rhythmComboStop = false;
                // Circle 0 appears 0.6 seconds from now, giving the player that time after the
                // "Ready" cue.
                rhythmStartTime = Time.time + BattleManager.BATTLE_RHYTHM_TIME_MAX;
                rhythmDuringTime = BattleManager.BATTLE_RHYTHM_TIME_MAX;
                RefreshRhythmEnemyOrder();
                RefreshRhythmEnemyScale();
                RefreshRhythmEnemyEnd();
                RefreshRhythmAllyOrder();
                RefreshRhythmAllyScale();
                RefreshRhythmAllyEnd();

                // InitAllyCombos zeroes the combo counts and RefreshAllyCombos shows those zeros.
                // RefreshAllyStats restores base power and heal, hides the value texts, and clears
                // target and anger. The enemy side repeats the same order.
                InitAllyCombos();
                RefreshAllyCombos();
                RefreshAllyStats();
                InitEnemyCombos();
                RefreshEnemyCombos();
                RefreshEnemyStats();

                stagePanels.BattleInputMsg("Ready");
                menuAudioSource.clip = readySound;
                menuAudioSource.Play();
                break;
            // Rhythm phase: shows circles on a schedule and, every frame, judges the oldest
            // unresolved circle, the one at index rhythmComboCnt.
            case BATTLE_STATUS.STATUS_RHYTHM_ENABLE:
                // With a 0.6-second gap, circles 0, 1 and 2 appear 0.6, 1.2 and 1.8 seconds after
                // RHYTHM_START. The gap is redrawn after each circle but multiplied by the circle
                // count, so a new draw shifts the whole schedule, not only the next step.
                if (Common.CheckBattleCircleCnt(rhythmCnt) && rhythmComboStop == false && rhythmStartTime + rhythmDuringTime * rhythmCnt < Time.time)
                {
                    // The button for circle rhythmCnt comes from rhythmAllyOrder, whose random
                    // values can repeat a button across circles.
                    stagePanels.BattleEnableCircle(rhythmAllyOrder[rhythmCnt], rhythmCnt);
                    rhythmCnt++;
                    rhythmDuringTime = Random.Range(BattleManager.BATTLE_RHYTHM_TIME_MIN, BattleManager.BATTLE_RHYTHM_TIME_MAX);
                }
                if(Common.CheckBattleCircleCnt(rhythmComboCnt) && rhythmComboStop == false)
                {
                    // The circle was resolved through SetRhythmEnd. It is a hit when its last
                    // reported scale lies in [0.8, 1.2), for example 1.0; otherwise the phase ends
                    // as a miss.
                    if (rhythmAllyEnd[rhythmComboCnt] == true)
                    {
                        if (BattleManager.BATTLE_CIRCLE_SUCCESS_MIN <= rhythmAllyScale[rhythmComboCnt] && rhythmAllyScale[rhythmComboCnt] < BattleManager.BATTLE_CIRCLE_SUCCESS_MAX)
                        {
                            // Enemies are credited first. ApplyEnemyCombos adds combos only where
                            // the pre-rolled enemy outcome for this circle is a hit.
                            // ApplyAllyCombos then credits each living ally whose attribute
                            // matches the circle color.
                            ApplyEnemyCombos(rhythmComboCnt);
                            RefreshEnemyCombos();
                            ApplyAllyCombos(rhythmComboCnt);
                            RefreshAllyCombos();
                            rhythmComboCnt++;
                            // rhythmComboCnt has already been incremented, so the first hit shows
                            // "Combo 1".
                            stagePanels.BattleInputMsg("Combo " + rhythmComboCnt.ToString());
                            stagePanels.BattlePanelResult(true);
                        }
                        else
                        {
                            // A resolved circle outside the window ends the streak. The total so
                            // far is shown, the miss sound plays, and the 0.7-second wait for the
                            // enemy wrap-up starts.
                            rhythmComboStop = true;
                            stagePanels.BattleInputMsg("Total " + rhythmComboCnt.ToString());
                            stagePanels.BattlePanelResult(false);
                            battleStatus = BATTLE_STATUS.STATUS_RHYTHM_ETC;
                            battleActionTime = Time.time;
                            menuAudioSource.clip = wrongSound;
                            menuAudioSource.Play();
                        }
                    }
                    else
                    {
                        // The circle is still open. A reported scale below 0.8 counts as a miss
                        // and SetRhythmEnd closes the circle. The starting scale of 2 never trips
                        // this, so an untouched circle waits until a smaller scale is reported.
                        if(rhythmAllyScale[rhythmComboCnt] < BattleManager.BATTLE_CIRCLE_SUCCESS_MIN)
                        {
                            rhythmComboStop = true;
                            SetRhythmEnd(rhythmComboCnt);
                            stagePanels.BattleInputMsg("Total " + rhythmComboCnt.ToString());
                            stagePanels.BattlePanelResult(false);
                            battleStatus = BATTLE_STATUS.STATUS_RHYTHM_ETC;
                            battleActionTime = Time.time;
                            menuAudioSource.clip = wrongSound;
                            menuAudioSource.Play();
                        }
                    }
                }
                else
                {
                    // Reached once rhythmComboCnt no longer passes Common.CheckBattleCircleCnt, so
                    // every circle has been judged. The phase ends without the miss sound or
                    // BattlePanelResult.
                    rhythmComboStop = true;
                    SetRhythmEnd(rhythmComboCnt);
                    stagePanels.BattleInputMsg("Total " + rhythmComboCnt.ToString());
                    battleStatus = BATTLE_STATUS.STATUS_RHYTHM_ETC;
                    battleActionTime = Time.time;
                }
                break;
            // After the player's streak ends, enemies continue from the same index. Each later
            // circle pre-rolled as an enemy hit adds enemy combos, and the first enemy miss or the
            // last circle moves on to the enemy attacks. With a player streak of 1 and three enemy
            // hits rolled, circles 1 and 2 are credited here.
            case BATTLE_STATUS.STATUS_RHYTHM_ETC:
                if(battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                if (Common.CheckBattleCircleCnt(rhythmComboCnt) && BattleManager.BATTLE_CIRCLE_SUCCESS_MIN <= rhythmEnemyScale[rhythmComboCnt] && rhythmEnemyScale[rhythmComboCnt] < BattleManager.BATTLE_CIRCLE_SUCCESS_MAX)
                {
                    ApplyEnemyCombos(rhythmComboCnt);
                    RefreshEnemyCombos();
                    rhythmComboCnt++;
                }
                else
                {
                    battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT;
                    battleActionTime = Time.time;
                }
                break;
            // Head of the enemy attack loop. It checks whether the battle is decided, then
            // prepares the enemy at battleEnemyAttackOrder or skips an empty or dead slot.
            case BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                // Ally defeat is checked before enemy defeat here and at every later check, so a
                // state where neither side has a living pet counts as a loss.
                if (CheckAllyLifes() == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_LOSE;
                    battleActionTime = Time.time;
                    break;
                }
                if (CheckEnemyLifes() == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_WIN;
                    battleActionTime = Time.time;
                    break;
                }
                // When battleEnemyAttackOrder no longer passes Common.CheckAnimalEnemy, the
                // enemies are done and the allies take over.
                if (Common.CheckAnimalEnemy(battleEnemyAttackOrder))
                {
                    if (Common.CheckMissionAnimalKind(battleEnemy[battleEnemyAttackOrder].petKind) && CheckEnemyLife(battleEnemyAttackOrder))
                    {
                        // Current health over maximum health: 20 of 100 gives 0.2, which is under
                        // BATTLE_ANGER_PER, so the anger particle shows. The ratio is checked
                        // again before every attack, so a healed enemy loses the particle.
                        float battleEnemyAttackOrderHealthPer = (float)battleEnemy[battleEnemyAttackOrder].petHealthAim / (float)battleEnemy[battleEnemyAttackOrder].petHealth;
                        if(battleEnemyAttackOrderHealthPer < BattleManager.BATTLE_ANGER_PER)
                        {
                            if(battleEnemy[battleEnemyAttackOrder].angerParticle != null)
                            {
                                battleEnemy[battleEnemyAttackOrder].angerParticle.SetActive(true);
                            }
                        }
                        else
                        {
                            if (battleEnemy[battleEnemyAttackOrder].angerParticle != null)
                            {
                                battleEnemy[battleEnemyAttackOrder].angerParticle.SetActive(false);
                            }
                        }
                            // Attack and heal for this turn grow with comboAim through
                            // Common.safeDataIntIncPer and Common.BATTLE_COMBO_INC. The heal value
                            // stored here is what ENEMY_HEAL_TARGET adds later.
                            battleEnemy[battleEnemyAttackOrder].petPowerAim = Common.safeDataIntIncPer(battleEnemy[battleEnemyAttackOrder].petPower, 0, battleEnemy[battleEnemyAttackOrder].comboAim, Common.BATTLE_COMBO_INC);
                        battleEnemy[battleEnemyAttackOrder].powerText.SetActive(true);
                        battleEnemy[battleEnemyAttackOrder].powerText.GetComponent<BattleTextAim>().SetAimValue(battleEnemy[battleEnemyAttackOrder].petPowerAim);
                        battleEnemy[battleEnemyAttackOrder].petHealAim = Common.safeDataIntIncPer(battleEnemy[battleEnemyAttackOrder].petHeal, 0, battleEnemy[battleEnemyAttackOrder].comboAim, Common.BATTLE_COMBO_INC);
                        battleEnemy[battleEnemyAttackOrder].healText.SetActive(true);
                        battleEnemy[battleEnemyAttackOrder].healText.GetComponent<BattleTextAim>().SetAimValue(battleEnemy[battleEnemyAttackOrder].petHealAim);
                        // Clears the combo display now that the combos have been turned into power
                        // and heal.
                        battleEnemy[battleEnemyAttackOrder].attributeText.GetComponent<BattleTextAim>().SetAimValue(0);
                        battleEnemy[battleEnemyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                        battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_TARGET;
                        battleActionTime = Time.time;
                    }
                    else
                    {
                        // Skipped slot: this state runs again for the next index after another
                        // 0.7-second wait.
                        battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT;
                        battleActionTime = Time.time;
                        battleEnemyAttackOrder++;
                    }
                    break;
                }
                else
                {
                    battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK_INIT;
                    battleActionTime = Time.time;
                    break;
                }
            // Extra attack for an enemy under the anger threshold, entered from ENEMY_ATTACK with
            // the order index unchanged. Unlike ENEMY_ATTACK_INIT, it uses base petPower without
            // combo growth and leaves petHealAim and the combo text alone.
            case BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT_ANGER:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                if (CheckAllyLifes() == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_LOSE;
                    battleActionTime = Time.time;
                    break;
                }
                if (CheckEnemyLifes() == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_WIN;
                    battleActionTime = Time.time;
                    break;
                }
                if (Common.CheckAnimalEnemy(battleEnemyAttackOrder))
                {
                    if (Common.CheckMissionAnimalKind(battleEnemy[battleEnemyAttackOrder].petKind) && CheckEnemyLife(battleEnemyAttackOrder))
                    {
                        float battleEnemyAttackOrderHealthPer = (float)battleEnemy[battleEnemyAttackOrder].petHealthAim / (float)battleEnemy[battleEnemyAttackOrder].petHealth;
                        if (battleEnemyAttackOrderHealthPer < BattleManager.BATTLE_ANGER_PER)
                        {
                            if (battleEnemy[battleEnemyAttackOrder].angerParticle != null)
                            {
                                battleEnemy[battleEnemyAttackOrder].angerParticle.SetActive(true);
                            }
                        }
                        else
                        {
                            if (battleEnemy[battleEnemyAttackOrder].angerParticle != null)
                            {
                                battleEnemy[battleEnemyAttackOrder].angerParticle.SetActive(false);
                            }
                        }
                        battleEnemy[battleEnemyAttackOrder].petPowerAim = battleEnemy[battleEnemyAttackOrder].petPower;
                        battleEnemy[battleEnemyAttackOrder].powerText.SetActive(true);
                        battleEnemy[battleEnemyAttackOrder].powerText.GetComponent<BattleTextAim>().SetAimValue(battleEnemy[battleEnemyAttackOrder].petPowerAim);
                        battleEnemy[battleEnemyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                        battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_TARGET;
                        battleActionTime = Time.time;
                    }
                    else
                    {
                        // A slot that cannot act returns to the normal loop at the next index.
                        battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT;
                        battleActionTime = Time.time;
                        battleEnemyAttackOrder++;
                    }
                    break;
                }
                else
                {
                    battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK_INIT;
                    battleActionTime = Time.time;
                    break;
                }
            // Picks a random living ally. If none qualifies, RandomEnemyTarget gives
            // PET_ASSIGN_NULL, the check below rejects it, and this enemy's attack is skipped.
            case BATTLE_STATUS.STATUS_ENEMY_ATTACK_TARGET:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                int randomEnemyTargetCnt = RandomEnemyTarget(battleEnemyAttackOrder);
                // The target is acted on only if it is a valid slot holding a collected pet of a
                // valid kind that is still alive.
                if(Common.CheckAnimalAssign(randomEnemyTargetCnt) && Common.CheckPetCollectNum(battleAnimal[randomEnemyTargetCnt].petNum) && Common.CheckMissionAnimalKind(battleAnimal[randomEnemyTargetCnt].petKind) && CheckAllyLife(randomEnemyTargetCnt))
                {
                    battleEnemy[battleEnemyAttackOrder].target = randomEnemyTargetCnt;
                    battleEnemy[battleEnemyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_ACT);
                    battleAnimal[randomEnemyTargetCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_DAMAGE);
                    // Effects spawn at both models, rotated 90 degrees about the left axis. Damage
                    // is applied in the next state, after the wait.
                    Instantiate(attackEffect, battleEnemy[battleEnemyAttackOrder].petObject.transform.position, Quaternion.AngleAxis(90, Vector3.left));
                    Instantiate(damageEffect, battleAnimal[randomEnemyTargetCnt].petObject.transform.position, Quaternion.AngleAxis(90, Vector3.left));
                    menuAudioSource.clip = attackSound;
                    menuAudioSource.Play();
                    battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK;
                    battleActionTime = Time.time;
                }
                else
                {
                    battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT;
                    battleActionTime = Time.time;
                    battleEnemyAttackOrder++;
                }
                break;
            // Applies the hit after the animation wait. The target is checked again in case it
            // died in between.
            case BATTLE_STATUS.STATUS_ENEMY_ATTACK:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                // Reuses the target stored in ENEMY_ATTACK_TARGET instead of drawing a new one.
                int enemyTargetCnt = battleEnemy[battleEnemyAttackOrder].target;
                if(Common.CheckAnimalAssign(enemyTargetCnt) && Common.CheckPetCollectNum(battleAnimal[enemyTargetCnt].petNum) && Common.CheckMissionAnimalKind(battleAnimal[enemyTargetCnt].petKind) && CheckAllyLife(enemyTargetCnt))
                {
                    battleEnemy[battleEnemyAttackOrder].powerText.GetComponent<BattleTextAim>().SetAimValue(0);
                    battleEnemy[battleEnemyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                    // Common.safeDataIntDec lowers the ally's current health by the attacker's
                    // turn power; 0 and the current health are passed as its other arguments.
                    battleAnimal[enemyTargetCnt].petHealthAim = Common.safeDataIntDec(battleAnimal[enemyTargetCnt].petHealthAim, 0, battleAnimal[enemyTargetCnt].petHealthAim, battleEnemy[battleEnemyAttackOrder].petPowerAim);
                    battleAnimal[enemyTargetCnt].healthText.GetComponent<BattleTextAim>().SetAimValue(battleAnimal[enemyTargetCnt].petHealthAim);
                    battleAnimal[enemyTargetCnt].healthValue.GetComponent<BattleGuageAim>().SetAimValue(battleAnimal[enemyTargetCnt].petHealth, battleAnimal[enemyTargetCnt].petHealthAim);
                    battleAnimal[enemyTargetCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                    // At zero or below, the ally plays its death animation and its UI hides. From
                    // then on CheckAllyLife treats it as dead.
                    if (battleAnimal[enemyTargetCnt].petHealthAim <= 0)
                    {
                        battleAnimal[enemyTargetCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_DIE);
                        EnableAllyUI(false, enemyTargetCnt);
                        menuAudioSource.clip = dieSound;
                        menuAudioSource.Play();
                    }
                    // Win or loss is checked right after each hit, so the battle ends without
                    // finishing the turn.
                    if (CheckAllyLifes() == false)
                    {
                        battleStatus = BATTLE_STATUS.STATUS_LOSE;
                        battleActionTime = Time.time;
                        break;
                    }
                    if (CheckEnemyLifes() == false)
                    {
                        battleStatus = BATTLE_STATUS.STATUS_WIN;
                        battleActionTime = Time.time;
                        break;
                    }
                }
                // Also reached when the target was no longer valid. The attacker's own health
                // decides the extra attack, which happens at most once per turn because only
                // RefreshEnemyStat clears angerAttack, at RHYTHM_START. At 20 of 100 health, the
                // enemy attacks, returns through ENEMY_ATTACK_INIT_ANGER for a second attack, and
                // only then does the order advance.
                float battleEnemyAttackOrderHealthPerA = (float)battleEnemy[battleEnemyAttackOrder].petHealthAim / (float)battleEnemy[battleEnemyAttackOrder].petHealth;
                if (battleEnemyAttackOrderHealthPerA < BattleManager.BATTLE_ANGER_PER && battleEnemy[battleEnemyAttackOrder].angerAttack == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT_ANGER;
                    battleActionTime = Time.time;
                    battleEnemy[battleEnemyAttackOrder].angerAttack = true;
                }
                else {
                    battleStatus = BATTLE_STATUS.STATUS_ENEMY_ATTACK_INIT;
                    battleActionTime = Time.time;
                    battleEnemyAttackOrder++;
                }
                break;
            // Head of the ally attack loop, the same as the enemy loop but without the anger
            // branch. After the last ally slot, the turn moves on to healing, enemies first.
            case BATTLE_STATUS.STATUS_ALLY_ATTACK_INIT:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                if (CheckAllyLifes() == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_LOSE;
                    battleActionTime = Time.time;
                    break;
                }
                if (CheckEnemyLifes() == false)
                {
                    battleStatus = BATTLE_STATUS.STATUS_WIN;
                    battleActionTime = Time.time;
                    break;
                }
                if (Common.CheckAnimalAssign(battleAllyAttackOrder))
                {
                    if (Common.CheckMissionAnimalKind(battleAnimal[battleAllyAttackOrder].petKind) && CheckAllyLife(battleAllyAttackOrder))
                    {
                        // Same combo growth as for enemies. The petHealAim set here is what
                        // ALLY_HEAL_TARGET adds later, while allies that never reach this step
                        // keep the base heal set by RefreshAllyStat.
                        battleAnimal[battleAllyAttackOrder].petPowerAim = Common.safeDataIntIncPer(battleAnimal[battleAllyAttackOrder].petPower, 0, battleAnimal[battleAllyAttackOrder].comboAim, Common.BATTLE_COMBO_INC);
                        battleAnimal[battleAllyAttackOrder].powerText.SetActive(true);
                        battleAnimal[battleAllyAttackOrder].powerText.GetComponent<BattleTextAim>().SetAimValue(battleAnimal[battleAllyAttackOrder].petPowerAim);
                        battleAnimal[battleAllyAttackOrder].petHealAim = Common.safeDataIntIncPer(battleAnimal[battleAllyAttackOrder].petHeal, 0, battleAnimal[battleAllyAttackOrder].comboAim, Common.BATTLE_COMBO_INC);
                        battleAnimal[battleAllyAttackOrder].healText.SetActive(true);
                        battleAnimal[battleAllyAttackOrder].healText.GetComponent<BattleTextAim>().SetAimValue(battleAnimal[battleAllyAttackOrder].petHealAim);
                        battleAnimal[battleAllyAttackOrder].attributeText.GetComponent<BattleTextAim>().SetAimValue(0);
                        battleAnimal[battleAllyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                        battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK_TARGET;
                        battleActionTime = Time.time;
                    }
                    else
                    {
                        battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK_INIT;
                        battleActionTime = Time.time;
                        battleAllyAttackOrder++;
                    }
                    break;
                }
                else
                {
                    battleStatus = BATTLE_STATUS.STATUS_ENEMY_HEAL_TARGET;
                    battleActionTime = Time.time;
                    break;
                }
            // RandomAllyTarget draws among living enemies. A result that fails the check below
            // skips this ally's attack.
            case BATTLE_STATUS.STATUS_ALLY_ATTACK_TARGET:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                int randomAllyTargetCnt = RandomAllyTarget(battleAllyAttackOrder);
                if(Common.CheckAnimalEnemy(randomAllyTargetCnt) && Common.CheckMissionAnimalKind(battleEnemy[randomAllyTargetCnt].petKind) && CheckEnemyLife(randomAllyTargetCnt))
                {
                    battleAnimal[battleAllyAttackOrder].target = randomAllyTargetCnt;
                    battleAnimal[battleAllyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_ACT);
                    battleEnemy[randomAllyTargetCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_DAMAGE);
                    Instantiate(attackEffect, battleAnimal[battleAllyAttackOrder].petObject.transform.position, Quaternion.AngleAxis(90, Vector3.left));
                    Instantiate(damageEffect, battleEnemy[randomAllyTargetCnt].petObject.transform.position, Quaternion.AngleAxis(90, Vector3.left));
                    menuAudioSource.clip = attackSound;
                    menuAudioSource.Play();
                    battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK;
                    battleActionTime = Time.time;
                }
                else
                {
                    battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK_INIT;
                    battleActionTime = Time.time;
                    battleAllyAttackOrder++;
                }
                break;
            case BATTLE_STATUS.STATUS_ALLY_ATTACK:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                // Reuses the stored target and checks it again, since it may have died during the
                // wait.
                int allyTargetCnt = battleAnimal[battleAllyAttackOrder].target;
                if(Common.CheckAnimalEnemy(allyTargetCnt) && Common.CheckMissionAnimalKind(battleEnemy[allyTargetCnt].petKind) && CheckEnemyLife(allyTargetCnt))
                {
                    battleAnimal[battleAllyAttackOrder].powerText.GetComponent<BattleTextAim>().SetAimValue(0);
                    battleAnimal[battleAllyAttackOrder].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                    // The enemy's current health falls by this ally's turn power, with the same
                    // call pattern as the enemy attack.
                    battleEnemy[allyTargetCnt].petHealthAim = Common.safeDataIntDec(battleEnemy[allyTargetCnt].petHealthAim, 0, battleEnemy[allyTargetCnt].petHealthAim, battleAnimal[battleAllyAttackOrder].petPowerAim);
                    battleEnemy[allyTargetCnt].healthText.GetComponent<BattleTextAim>().SetAimValue(battleEnemy[allyTargetCnt].petHealthAim);
                    battleEnemy[allyTargetCnt].healthValue.GetComponent<BattleGuageAim>().SetAimValue(battleEnemy[allyTargetCnt].petHealth, battleEnemy[allyTargetCnt].petHealthAim);
                    battleEnemy[allyTargetCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                    if (battleEnemy[allyTargetCnt].petHealthAim <= 0)
                    {
                        battleEnemy[allyTargetCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_DIE);
                        EnableEnemyUI(false, allyTargetCnt);
                        menuAudioSource.clip = dieSound;
                        menuAudioSource.Play();
                    }
                    if (CheckAllyLifes() == false)
                    {
                        battleStatus = BATTLE_STATUS.STATUS_LOSE;
                        battleActionTime = Time.time;
                        break;
                    }
                    if (CheckEnemyLifes() == false)
                    {
                        battleStatus = BATTLE_STATUS.STATUS_WIN;
                        battleActionTime = Time.time;
                        break;
                    }
                }
                // Allies have no extra attack, so every ally that reaches this point moves the
                // order on.
                battleStatus = BATTLE_STATUS.STATUS_ALLY_ATTACK_INIT;
                battleActionTime = Time.time;
                battleAllyAttackOrder++;
                break;
            // Every living enemy heals in the same step by its petHealAim, with petHealth passed
            // to Common.safeDataIntInc as its third argument. The heal sound plays even if no
            // enemy was healed.
            case BATTLE_STATUS.STATUS_ENEMY_HEAL_TARGET:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                for (int battleEnemyHealCnt = 0; battleEnemyHealCnt < Common.PET_ENEMY_MAX; battleEnemyHealCnt++)
                {
                    if (Common.CheckAnimalEnemy(battleEnemyHealCnt) && Common.CheckMissionAnimalKind(battleEnemy[battleEnemyHealCnt].petKind) && CheckEnemyLife(battleEnemyHealCnt))
                    {
                        int healthAim = Common.safeDataIntInc(battleEnemy[battleEnemyHealCnt].petHealthAim, 0, battleEnemy[battleEnemyHealCnt].petHealth, battleEnemy[battleEnemyHealCnt].petHealAim);
                        battleEnemy[battleEnemyHealCnt].petHealthAim = healthAim;
                        battleEnemy[battleEnemyHealCnt].healthText.GetComponent<BattleTextAim>().SetAimValue(healthAim);
                        battleEnemy[battleEnemyHealCnt].healthValue.GetComponent<BattleGuageAim>().SetAimValue(battleEnemy[battleEnemyHealCnt].petHealth, healthAim);
                        battleEnemy[battleEnemyHealCnt].healText.GetComponent<BattleTextAim>().SetAimValue(0);
                        battleEnemy[battleEnemyHealCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_ACT);
                        Instantiate(healingEffect, battleEnemy[battleEnemyHealCnt].petObject.transform.position, Quaternion.AngleAxis(90, Vector3.left));
                    }
                }
                menuAudioSource.clip = healSound;
                menuAudioSource.Play();
                battleStatus = BATTLE_STATUS.STATUS_ENEMY_HEAL;
                battleActionTime = Time.time;
                break;
            // Returns living enemies to their normal animation after the heal wait.
            case BATTLE_STATUS.STATUS_ENEMY_HEAL:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                for (int battleEnemyHealCnt = 0; battleEnemyHealCnt < Common.PET_ENEMY_MAX; battleEnemyHealCnt++)
                {
                    if (Common.CheckAnimalEnemy(battleEnemyHealCnt) && Common.CheckMissionAnimalKind(battleEnemy[battleEnemyHealCnt].petKind) && CheckEnemyLife(battleEnemyHealCnt))
                    {
                        battleEnemy[battleEnemyHealCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                    }
                }
                battleStatus = BATTLE_STATUS.STATUS_ALLY_HEAL_TARGET;
                battleActionTime = Time.time;
                break;
            // The ally heal works like the enemy heal but also requires a collected pet number.
            case BATTLE_STATUS.STATUS_ALLY_HEAL_TARGET:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                for (int battleAllyHealCnt = 0; battleAllyHealCnt < Common.PET_ASSIGN_MAX; battleAllyHealCnt++)
                {
                    if (Common.CheckAnimalAssign(battleAllyHealCnt) && Common.CheckPetCollectNum(battleAnimal[battleAllyHealCnt].petNum) && Common.CheckMissionAnimalKind(battleAnimal[battleAllyHealCnt].petKind) && CheckAllyLife(battleAllyHealCnt))
                    {
                        int healthAim = Common.safeDataIntInc(battleAnimal[battleAllyHealCnt].petHealthAim, 0, battleAnimal[battleAllyHealCnt].petHealth, battleAnimal[battleAllyHealCnt].petHealAim);
                        battleAnimal[battleAllyHealCnt].petHealthAim = healthAim;
                        battleAnimal[battleAllyHealCnt].healthText.GetComponent<BattleTextAim>().SetAimValue(healthAim);
                        battleAnimal[battleAllyHealCnt].healthValue.GetComponent<BattleGuageAim>().SetAimValue(battleAnimal[battleAllyHealCnt].petHealth, healthAim);
                        battleAnimal[battleAllyHealCnt].healText.GetComponent<BattleTextAim>().SetAimValue(0);
                        battleAnimal[battleAllyHealCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_ACT);
                        Instantiate(healingEffect, battleAnimal[battleAllyHealCnt].petObject.transform.position, Quaternion.AngleAxis(90, Vector3.left));
                    }
                }
                menuAudioSource.clip = healSound;
                menuAudioSource.Play();
                battleStatus = BATTLE_STATUS.STATUS_ALLY_HEAL;
                battleActionTime = Time.time;
                break;
            case BATTLE_STATUS.STATUS_ALLY_HEAL:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                for (int battleAllyHealCnt = 0; battleAllyHealCnt < Common.PET_ASSIGN_MAX; battleAllyHealCnt++)
                {
                    if (Common.CheckAnimalAssign(battleAllyHealCnt) && Common.CheckPetCollectNum(battleAnimal[battleAllyHealCnt].petNum) && Common.CheckMissionAnimalKind(battleAnimal[battleAllyHealCnt].petKind) && CheckAllyLife(battleAllyHealCnt))
                    {
                        battleAnimal[battleAllyHealCnt].petObject.GetComponent<PetBattleAction>().SetAnimation(PetBattleAction.PET_ANIMATION_STATUS.STATUS_NORMAL);
                    }
                }
                // Loops back to RHYTHM_START for the next turn; only the win and lose states end
                // the cycle.
                battleStatus = BATTLE_STATUS.STATUS_RHYTHM_START;
                battleActionTime = Time.time;
                break;
            // Reports the win with a reward kind drawn from the enemy slots. It shows the enemy
            // models, dead ones included, hides both sides' UIs and the ally models, opens the
            // result panel and moves the player to battleBaseEnd. END keeps later frames idle.
            case BATTLE_STATUS.STATUS_WIN:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                CommonData.unitPositionIs = true;
                CommonData.unitPositionTrsf = battleEnemyCamera.transform;
                CommonData.WinStageBattle(CommonData.stageCurrentEnum, RandomEnemyReward());
                EnableEnemyObjects(true);
                EnableEnemyUIs(false);
                EnableAllyObjects(false);
                EnableAllyUIs(false);
                stagePanels.OnBattleResultWin();
                RefreshPlayerEnd();
                battleStatus = BATTLE_STATUS.STATUS_END;
                break;
            // Same cleanup as a win, reported through CommonData.LoseStageBattle and the lose
            // panel.
            case BATTLE_STATUS.STATUS_LOSE:
                if (battleActionTime + BattleManager.BATTLE_ACTION_TIME > Time.time)
                {
                    break;
                }
                CommonData.unitPositionIs = true;
                CommonData.unitPositionTrsf = battleEnemyCamera.transform;
                CommonData.LoseStageBattle(CommonData.stageCurrentEnum);
                EnableEnemyObjects(true);
                EnableEnemyUIs(false);
                EnableAllyObjects(false);
                EnableAllyUIs(false);
                stagePanels.OnBattleResultLose();
                RefreshPlayerEnd();
                battleStatus = BATTLE_STATUS.STATUS_END;
                break;
            case BATTLE_STATUS.STATUS_END:
                break;
        }
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Shows or hides every ally model. Slots without a collected pet, a valid kind or a model are
    /// left alone.
    /// </summary>
    public void EnableAllyObjects(bool enable)
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            EnableAllyObject(enable, battleAllyCnt);
        }
    }

    public void EnableAllyObject(bool enable, int num)
    {
        if (Common.CheckPetCollectNum(battleAnimal[num].petNum) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind) && battleAnimal[num].petObject != null)
        {
            battleAnimal[num].petObject.SetActive(enable);
        }
    }

    public void EnableAllyUIs(bool enable)
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            EnableAllyUI(enable, battleAllyCnt);
        }
    }

    /// <summary>
    /// Toggles the slot's center object, the one InitBattle finds as BattleBaseAlly plus the index.
    /// It uses the same guard as the model, so an empty slot's center stays as RefreshAlly left it.
    /// </summary>
    public void EnableAllyUI(bool enable, int num)
    {
        if (Common.CheckPetCollectNum(battleAnimal[num].petNum) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind) && battleAnimal[num].petObject != null)
        {
            battleAnimal[num].center.SetActive(enable);
        }
    }

    public void EnableEnemyObjects(bool enable)
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            EnableEnemyObject(enable, battleEnemyCnt);
        }
    }

    /// <summary>
    /// Enemy guards leave out the pet-number check, because RefreshEnemy sets each enemy slot's
    /// petNum to COLLECT_PET_NULL.
    /// </summary>
    public void EnableEnemyObject(bool enable, int num)
    {
        if (Common.CheckMissionAnimalKind(battleEnemy[num].petKind) && battleEnemy[num].petObject != null)
        {
            battleEnemy[num].petObject.SetActive(enable);
        }
    }

    public void EnableEnemyUIs(bool enable)
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            EnableEnemyUI(enable, battleEnemyCnt);
        }
    }

    public void EnableEnemyUI(bool enable, int num)
    {
        if(Common.CheckMissionAnimalKind(battleEnemy[num].petKind) && battleEnemy[num].petObject != null)
        {
            battleEnemy[num].center.SetActive(enable);
        }
    }

    public void EnableEnemyParticles(bool enable)
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            EnableEnemyParticle(enable, battleEnemyCnt);
        }
    }

    /// <summary>
    /// ReadyBattle uses this to hide the anger particles. During combat, the attack states toggle
    /// them directly.
    /// </summary>
    public void EnableEnemyParticle(bool enable, int num)
    {
        if (Common.CheckMissionAnimalKind(battleEnemy[num].petKind) && battleEnemy[num].angerParticle != null)
        {
            battleEnemy[num].angerParticle.SetActive(enable);
        }
    }

    /// <summary>
    /// Prepares a new battle while it is hidden. It idles the state machine, rerolls all circle
    /// data, moves the player into place and builds both sides. It then hides every model and UI,
    /// so ReadyBattleAlly, ReadyBattleEnemy and StartBattle can reveal them in stages.
    /// </summary>
    public void ReadyBattle()
    {
        battleBase.SetActive(true);
        CommonData.unitPositionIs = true;
        CommonData.unitPositionTrsf = battleEnemyCamera.transform;
        CommonData.MountPetRandom();
        battleStatus = BATTLE_STATUS.STATUS_NULL;
        battleStartTime = 0;
        battleActionTime = 0;
        battleTurnCnt = 0;
        rhythmCnt = 0;
        rhythmComboCnt = 0;
        rhythmComboStop = false;
        rhythmStartTime = 0;
        RefreshRhythmEnemyColor();
        RefreshRhythmEnemyOrder();
        RefreshRhythmEnemyScale();
        RefreshRhythmEnemyEnd();
        RefreshRhythmAllyColor();
        RefreshRhythmAllyOrder();
        RefreshRhythmAllyScale();
        RefreshRhythmAllyEnd();
        // Pushes the colors rolled above to the rhythm buttons. They stay for the whole battle,
        // since RHYTHM_START does not reroll them.
        RefreshRhythmImages();
        RefreshPlayer();
        RefreshEnemy();
        RefreshAlly();
        // The hide calls come after RefreshEnemy and RefreshAlly because they read the freshly
        // built petKind and petObject.
        EnableEnemyObjects(false);
        EnableEnemyUIs(false);
        EnableEnemyParticles(false);
        EnableAllyObjects(false);
        EnableAllyUIs(false);
    }

    public void ReadyBattleAlly()
    {
        EnableAllyObjects(true);
    }

    public void ReadyBattleEnemy()
    {
        EnableEnemyObjects(true);
    }

    /// <summary>
    /// Call after ReadyBattle. It starts the countdown from now and shows both sides' UIs; the
    /// models are shown by the separate Ready calls.
    /// </summary>
    public void StartBattle()
    {
        CommonData.unitPositionIs = true;
        CommonData.unitPositionTrsf = battleBaseCamera.transform;
        battleStatus = BATTLE_STATUS.STATUS_WAIT_3;
        battleStartTime = Time.time;
        battleActionTime = Time.time;
        EnableAllyUIs(true);
        EnableEnemyUIs(true);
    }

    /// <summary>
    /// Hides the arena and parks the machine in END. The models stay under battleBase until the
    /// next InitBattle destroys them.
    /// </summary>
    public void EndBattle()
    {
        battleBase.SetActive(false);
        battleStatus = BATTLE_STATUS.STATUS_END;
    }

    /// <summary>
    /// Gives each circle an independent random attribute in [ATTRIBUTE_KIND_MIN,
    /// ATTRIBUTE_KIND_MAX); the int overload of Random.Range excludes the maximum.
    /// </summary>
    private void RefreshRhythmEnemyColor()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmEnemyColor[circleCnt] = (Common.ATTRIBUTE)Random.Range(Common.ATTRIBUTE_KIND_MIN, Common.ATTRIBUTE_KIND_MAX);
        }
    }

    /// <summary>
    /// Picks a random button index per circle in [0, BATTLE_RHYTHM_CIRCLE_MAX); values may repeat.
    /// </summary>
    private void RefreshRhythmEnemyOrder()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmEnemyOrder[circleCnt] = Random.Range(0, Common.BATTLE_RHYTHM_CIRCLE_MAX);
        }
    }

    /// <summary>
    /// Rolls the enemy side's circle outcomes from the average combo percentage of its valid
    /// enemies. Hits are counted, not placed: with an average of 50 and three circles rolling 12,
    /// 70 and 30, two succeed, so circles 0 and 1 get 0.8 and circle 2 gets 0.
    /// </summary>
    private void RefreshRhythmEnemyScale()
    {
        int emenyMissionCnt = 0;
        int emenyMissionRateSum = 0;
        int emenyMissionRate = 0;
        int successCnt = 0;

        for (int emenyMissionPetCnt = 0; emenyMissionPetCnt < Common.PET_ENEMY_MAX; emenyMissionPetCnt++)
        {
            if(Common.CheckMissionAnimalKind(battleEnemy[emenyMissionPetCnt].petKind))
            {
                emenyMissionCnt++;
                emenyMissionRateSum += Common.MISSION_ANIMAL_INFO[battleEnemy[emenyMissionPetCnt].petKind].GetComboPer();
            }
        }
        // Integer average: percentages 60 and 45 give 105 / 2 = 52. With no valid enemy the rate
        // is 0, and no circle succeeds.
        if (emenyMissionCnt > 0)
        {
            emenyMissionRate = emenyMissionRateSum / emenyMissionCnt;
        }
        else
        {
            emenyMissionRate = 0;
        }

        for (int rhythmEnermyScaleCnt = 0; rhythmEnermyScaleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; rhythmEnermyScaleCnt++)
        {
            // Random.Range(0, 100) yields 0 to 99, so a rate of 52 succeeds on 52 of the 100
            // values and a rate of 100 always succeeds.
            if (emenyMissionRate > Random.Range(0, 100))
            {
                successCnt++;
            }
        }
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            if (successCnt > circleCnt)
            {
                // 0.8 is the lower edge of the success window, which the window checks count as
                // inside.
                rhythmEnemyScale[circleCnt] = BattleManager.BATTLE_CIRCLE_SUCCESS_MIN;
            }
            else
            {
                rhythmEnemyScale[circleCnt] = 0f;
            }
        }
    }

    private void RefreshRhythmEnemyEnd()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmEnemyEnd[circleCnt] = true;
        }
    }

    private void RefreshRhythmAllyColor()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmAllyColor[circleCnt] = (Common.ATTRIBUTE)Random.Range(Common.ATTRIBUTE_KIND_MIN, Common.ATTRIBUTE_KIND_MAX);
        }
    }

    private void RefreshRhythmAllyOrder()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmAllyOrder[circleCnt] = Random.Range(0, Common.BATTLE_RHYTHM_CIRCLE_MAX);
        }
    }

    /// <summary>
    /// 2 lies above the success window, so a circle is neither a hit nor a miss until a scale is
    /// reported.
    /// </summary>
    private void RefreshRhythmAllyScale()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmAllyScale[circleCnt] = 2f;
        }
    }

    private void RefreshRhythmAllyEnd()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            rhythmAllyEnd[circleCnt] = false;
        }
    }

    /// <summary>
    /// Out-of-range indices return BATTLE_RHYTHM_CIRCLE_NULL instead of throwing.
    /// </summary>
    public int GetRhythmAllyOrder(int num)
    {
        if (Common.CheckBattleCircleCnt(num))
        {
            return rhythmAllyOrder[num];
        }
        else
        {
            return Common.BATTLE_RHYTHM_CIRCLE_NULL;
        }
    }

    /// <summary>
    /// Called from outside with a circle's current scale; out-of-range orders are ignored. Update
    /// reads the value every frame during RHYTHM_ENABLE.
    /// </summary>
    public void SetRhythmScale(int order, float scale)
    {
        if (Common.CheckBattleCircleCnt(order))
        {
            rhythmAllyScale[order] = scale;
        }
    }

    /// <summary>
    /// Marks a circle resolved. Update then judges it by the scale last set through SetRhythmScale,
    /// so the scale must be reported before this call.
    /// </summary>
    public void SetRhythmEnd(int order)
    {
        if (Common.CheckBattleCircleCnt(order))
        {
            rhythmAllyEnd[order] = true;
        }
    }

    private void RefreshRhythmImages()
    {
        for (int circleCnt = 0; circleCnt < Common.BATTLE_RHYTHM_CIRCLE_MAX; circleCnt++)
        {
            stagePanels.RefreshRhythmButtonImage(circleCnt, rhythmAllyColor[circleCnt]);
        }
    }

    /// <summary>
    /// PlayClipAtPoint uses a temporary source at the camera's position, so this sound does not
    /// interrupt clips on menuAudioSource.
    /// </summary>
    public void TouchRhythm()
    {
        AudioSource.PlayClipAtPoint(battleCircleSound, cameraTrsf.position, 1f);
    }

    private void RefreshPlayer()
    {
        characterPlayer.transform.position = battleBaseMe.transform.position;
        characterPlayer.transform.eulerAngles = battleBaseMe.transform.eulerAngles;
    }

    private void RefreshPlayerEnd()
    {
        characterPlayer.transform.position = battleBaseEnd.transform.position;
        characterPlayer.transform.eulerAngles = battleBaseEnd.transform.eulerAngles;
    }

    /// <summary>
    /// Builds enemy slots from the current stage. Kind and level come from CommonData and stats
    /// from Common, with health raised by BATTLE_ENEMY_ADVANTAGE_ENERGY. A slot with a valid kind
    /// also gets a model placed at its center.
    /// </summary>
    private void RefreshEnemy()
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            // InitBattle runs first because it destroys the previous model and resets the fields
            // that the following lines overwrite.
            battleEnemy[battleEnemyCnt].InitBattle(@"Enemy", battleEnemyCnt);
            // Enemies are not collected pets, so petNum stays null.
            battleEnemy[battleEnemyCnt].petNum = Common.COLLECT_PET_NULL;
            battleEnemy[battleEnemyCnt].petKind = CommonData.MakeEnemyAnimal(CommonData.stageCurrentEnum);
            battleEnemy[battleEnemyCnt].petLevel = CommonData.GetStageBattleLevel(CommonData.stageCurrentEnum);
            battleEnemy[battleEnemyCnt].petAttribute = Common.MISSION_ANIMAL_INFO[battleEnemy[battleEnemyCnt].petKind].GetAttribute();
            battleEnemy[battleEnemyCnt].petPower = Common.GetAnimalPower(battleEnemy[battleEnemyCnt].petKind, battleEnemy[battleEnemyCnt].petLevel);
            battleEnemy[battleEnemyCnt].petPowerAim = battleEnemy[battleEnemyCnt].petPower;
            battleEnemy[battleEnemyCnt].petHeal = Common.GetAnimalHeal(battleEnemy[battleEnemyCnt].petKind, battleEnemy[battleEnemyCnt].petLevel);
            battleEnemy[battleEnemyCnt].petHealAim = battleEnemy[battleEnemyCnt].petHeal;
            battleEnemy[battleEnemyCnt].petHealth = Common.GetAnimalHealth(battleEnemy[battleEnemyCnt].petKind, battleEnemy[battleEnemyCnt].petLevel);
            battleEnemy[battleEnemyCnt].petHealth = (int)(battleEnemy[battleEnemyCnt].petHealth * BattleManager.BATTLE_ENEMY_ADVANTAGE_ENERGY);
            battleEnemy[battleEnemyCnt].petHealthAim = battleEnemy[battleEnemyCnt].petHealth;
            if (Common.CheckMissionAnimalKind(battleEnemy[battleEnemyCnt].petKind))
            {
                string petPrefebsName = Common.MISSION_ANIMAL_INFO[battleEnemy[battleEnemyCnt].petKind].GetPrefebs();
                string petNameKey = Common.MISSION_ANIMAL_INFO[battleEnemy[battleEnemyCnt].petKind].GetName();
                // The display name is the level, a dot, and then the localized text for the kind's
                // name key.
                battleEnemy[battleEnemyCnt].petName = battleEnemy[battleEnemyCnt].petLevel.ToString() + "." + CommonData.languageManager.GetTextValue(petNameKey);
                // Loads the kind's prefab from Resources by name and instantiates it as the slot's
                // model.
                battleEnemy[battleEnemyCnt].petObject = (GameObject)Instantiate(Resources.Load(petPrefebsName));
                battleEnemy[battleEnemyCnt].petObject.transform.parent = battleBase.transform;
                battleEnemy[battleEnemyCnt].petObject.transform.position = battleEnemy[battleEnemyCnt].center.transform.position;
                // Enemy models are enlarged 3 times and turned 180 degrees about the vertical
                // axis. Ally models keep the prefab scale and zero rotation.
                battleEnemy[battleEnemyCnt].petObject.transform.localScale = new Vector3(3f, 3f, 3f);
                battleEnemy[battleEnemyCnt].petObject.transform.localEulerAngles = new Vector3(0, 180, 0);
                battleEnemy[battleEnemyCnt].petObject.GetComponent<PetBattleAction>().enabled = true;
                battleEnemy[battleEnemyCnt].petObject.SetActive(true);
                battleEnemy[battleEnemyCnt].center.SetActive(true);
                // Assigning sharedMaterial makes the icon use the material asset itself instead of
                // creating an instance.
                battleEnemy[battleEnemyCnt].attributeIcon.GetComponent<MeshRenderer>().sharedMaterial = attributeMaterial[(int)battleEnemy[battleEnemyCnt].petAttribute];
                battleEnemy[battleEnemyCnt].name.GetComponent<TextMesh>().text = battleEnemy[battleEnemyCnt].petName;
                battleEnemy[battleEnemyCnt].attributeText.GetComponent<BattleTextAim>().SetAimValue(0);
                battleEnemy[battleEnemyCnt].healthText.GetComponent<BattleTextAim>().SetAimValue(battleEnemy[battleEnemyCnt].petHealthAim);
                battleEnemy[battleEnemyCnt].healthValue.GetComponent<BattleGuageAim>().SetAimValue(battleEnemy[battleEnemyCnt].petHealth, battleEnemy[battleEnemyCnt].petHealthAim);
            }
            else
            {
                // A slot with no valid kind has its UI hidden, and the Check guards skip it for
                // the rest of the battle.
                battleEnemy[battleEnemyCnt].center.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Per-turn reset of every enemy, called at RHYTHM_START.
    /// </summary>
    private void RefreshEnemyStats()
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            RefreshEnemyStat(battleEnemyCnt);
        }
    }

    private void RefreshEnemyStat(int num)
    {
        if(Common.CheckMissionAnimalKind(battleEnemy[num].petKind))
        {
            battleEnemy[num].petPowerAim = battleEnemy[num].petPower;
            battleEnemy[num].petHealAim = battleEnemy[num].petHeal;
            battleEnemy[num].comboAim = 0;
            battleEnemy[num].target = Common.PET_ASSIGN_NULL;
            // Hides the power and heal texts until the enemy's attack step shows them again.
            battleEnemy[num].powerText.SetActive(false);
            battleEnemy[num].healText.SetActive(false);
            battleEnemy[num].angerAttack = false;
        }
    }

    /// <summary>
    /// Pushes each enemy's comboAim to its attribute text; called after every change to the combos.
    /// </summary>
    private void RefreshEnemyCombos()
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            RefreshEnemyCombo(battleEnemyCnt);
        }
    }

    private void RefreshEnemyCombo(int num)
    {
        if (Common.CheckMissionAnimalKind(battleEnemy[num].petKind))
        {
            battleEnemy[num].attributeText.GetComponent<BattleTextAim>().SetAimValue(battleEnemy[num].comboAim);
        }
    }

    private void InitEnemyCombos()
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            InitEnemyCombo(battleEnemyCnt);
        }
    }

    private void InitEnemyCombo(int num)
    {
        if (Common.CheckMissionAnimalKind(battleEnemy[num].petKind))
        {
            battleEnemy[num].comboAim = 0;
        }
    }

    /// <summary>
    /// The enemy-outcome check does not depend on the enemy slot, so for a given circle either
    /// every matching enemy gains a combo or none does.
    /// </summary>
    private void ApplyEnemyCombos(int combo)
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            if (BattleManager.BATTLE_CIRCLE_SUCCESS_MIN <= rhythmEnemyScale[combo] && rhythmEnemyScale[combo] < BattleManager.BATTLE_CIRCLE_SUCCESS_MAX)
            {
                ApplyEnemyCombo(battleEnemyCnt, combo);
            }
        }
    }

    /// <summary>
    /// An enemy gains a combo only while alive, and only when its attribute matches the circle
    /// color in rhythmAllyColor.
    /// </summary>
    private void ApplyEnemyCombo(int num, int combo)
    {
        if (Common.CheckMissionAnimalKind(battleEnemy[num].petKind) && CheckEnemyLife(num) && battleEnemy[num].petAttribute == rhythmAllyColor[combo])
        {
            battleEnemy[num].comboAim++;
        }
    }

    /// <summary>
    /// Gathers living allies into a compact array and draws one uniformly. With allies alive in
    /// slots 0 and 2, each is picked with a chance of one half.
    /// </summary>
    private int RandomEnemyTarget(int num)
    {
        int[] allyCandidates = new int[Common.PET_ASSIGN_MAX];
        int allyCandidateCnt = 0;

        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            if (Common.CheckPetCollectNum(battleAnimal[battleAllyCnt].petNum) && Common.CheckMissionAnimalKind(battleAnimal[battleAllyCnt].petKind) && CheckAllyLife(battleAllyCnt) && battleAnimal[battleAllyCnt].petHealthAim > 0)
            {
                allyCandidates[allyCandidateCnt] = battleAllyCnt;
                allyCandidateCnt++;
            }
        }
        if (allyCandidateCnt > 0)
        {
            return allyCandidates[Random.Range(0, allyCandidateCnt)];
        }
        else
        {
            return Common.PET_ASSIGN_NULL;
        }
    }

    /// <summary>
    /// True while at least one enemy slot is alive; false leads to STATUS_WIN.
    /// </summary>
    private bool CheckEnemyLifes()
    {
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            if (CheckEnemyLife(battleEnemyCnt))
            {
                return true;
            }
        }
        return false;
    }

    private bool CheckEnemyLife(int num)
    {
        if (Common.CheckAnimalEnemy(num) && Common.CheckMissionAnimalKind(battleEnemy[num].petKind) && battleEnemy[num].petHealthAim > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draws the reward kind from the valid enemy slots, counting each slot once, so a kind held by
    /// two of three slots comes up two times in three.
    /// </summary>
    private int RandomEnemyReward()
    {
        int emenyCnt = 0;
        int[] emenyCntKinds = new int[Common.PET_ENEMY_MAX];
        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            if (Common.CheckMissionAnimalKind(battleEnemy[battleEnemyCnt].petKind))
            {
                emenyCntKinds[emenyCnt] = battleEnemy[battleEnemyCnt].petKind;
                emenyCnt++;
            }
        }
        return emenyCntKinds[Random.Range(0, emenyCnt)];
    }

    /// <summary>
    /// Builds ally slots from the pets CommonData reports in use per slot. Kind, level and
    /// attribute come from the collected pet, and health gets no multiplier.
    /// </summary>
    private void RefreshAlly()
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            battleAnimal[battleAllyCnt].InitBattle(@"Ally", battleAllyCnt);
            battleAnimal[battleAllyCnt].petNum = CommonData.GetPetUseNum(battleAllyCnt);
            battleAnimal[battleAllyCnt].petKind = CommonData.GetPetKind(battleAnimal[battleAllyCnt].petNum);
            battleAnimal[battleAllyCnt].petLevel = CommonData.GetPetLevel(battleAnimal[battleAllyCnt].petNum);
            battleAnimal[battleAllyCnt].petAttribute = CommonData.GetPetAttribute(battleAnimal[battleAllyCnt].petNum);
            battleAnimal[battleAllyCnt].petPower = Common.GetAnimalPower(battleAnimal[battleAllyCnt].petKind, battleAnimal[battleAllyCnt].petLevel);
            battleAnimal[battleAllyCnt].petPowerAim = battleAnimal[battleAllyCnt].petPower;
            battleAnimal[battleAllyCnt].petHeal = Common.GetAnimalHeal(battleAnimal[battleAllyCnt].petKind, battleAnimal[battleAllyCnt].petLevel);
            battleAnimal[battleAllyCnt].petHealAim = battleAnimal[battleAllyCnt].petHeal;
            battleAnimal[battleAllyCnt].petHealth = Common.GetAnimalHealth(battleAnimal[battleAllyCnt].petKind, battleAnimal[battleAllyCnt].petLevel);
            battleAnimal[battleAllyCnt].petHealthAim = battleAnimal[battleAllyCnt].petHealth;

            // A model is created only when the slot holds a collected pet of a valid kind;
            // otherwise the slot's UI is hidden.
            if (Common.CheckPetCollectNum(battleAnimal[battleAllyCnt].petNum) && Common.CheckMissionAnimalKind(battleAnimal[battleAllyCnt].petKind))
            {
                string petPrefebsName = Common.MISSION_ANIMAL_INFO[battleAnimal[battleAllyCnt].petKind].GetPrefebs();
                string petNameKey = Common.MISSION_ANIMAL_INFO[battleAnimal[battleAllyCnt].petKind].GetName();
                battleAnimal[battleAllyCnt].petName = battleAnimal[battleAllyCnt].petLevel.ToString() + "." + CommonData.languageManager.GetTextValue(petNameKey);
                battleAnimal[battleAllyCnt].petObject = (GameObject)Instantiate(Resources.Load(petPrefebsName));
                battleAnimal[battleAllyCnt].petObject.transform.parent = battleBase.transform;
                battleAnimal[battleAllyCnt].petObject.transform.position = battleAnimal[battleAllyCnt].center.transform.position;
                battleAnimal[battleAllyCnt].petObject.transform.localEulerAngles = Vector3.zero;
                battleAnimal[battleAllyCnt].petObject.GetComponent<PetBattleAction>().enabled = true;
                battleAnimal[battleAllyCnt].petObject.SetActive(true);
                battleAnimal[battleAllyCnt].center.SetActive(true);
                battleAnimal[battleAllyCnt].attributeIcon.GetComponent<MeshRenderer>().sharedMaterial = attributeMaterial[(int)battleAnimal[battleAllyCnt].petAttribute];
                battleAnimal[battleAllyCnt].name.GetComponent<TextMesh>().text = battleAnimal[battleAllyCnt].petName;
                battleAnimal[battleAllyCnt].attributeText.GetComponent<BattleTextAim>().SetAimValue(0);
                battleAnimal[battleAllyCnt].healthText.GetComponent<BattleTextAim>().SetAimValue(battleAnimal[battleAllyCnt].petHealthAim);
                battleAnimal[battleAllyCnt].healthValue.GetComponent<BattleGuageAim>().SetAimValue(battleAnimal[battleAllyCnt].petHealth, battleAnimal[battleAllyCnt].petHealthAim);
            }
            else
            {
                battleAnimal[battleAllyCnt].center.SetActive(false);
            }
        }
    }

    private void RefreshAllyStats()
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            RefreshAllyStat(battleAllyCnt);
        }
    }

    /// <summary>
    /// Resets the per-turn values in the same way as RefreshEnemyStat, but also requires a
    /// collected pet.
    /// </summary>
    private void RefreshAllyStat(int num)
    {
        if (Common.CheckPetCollectNum(battleAnimal[num].petNum) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind))
        {
            battleAnimal[num].petPowerAim = battleAnimal[num].petPower;
            battleAnimal[num].petHealAim = battleAnimal[num].petHeal;
            battleAnimal[num].comboAim = 0;
            battleAnimal[num].target = Common.PET_ASSIGN_NULL;
            battleAnimal[num].powerText.SetActive(false);
            battleAnimal[num].healText.SetActive(false);
            battleAnimal[num].angerAttack = false;
        }
    }

    private void RefreshAllyCombos()
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            RefreshAllyCombo(battleAllyCnt);
        }
    }

    /// <summary>
    /// Pushes the ally's comboAim to its attribute text after each change.
    /// </summary>
    private void RefreshAllyCombo(int num)
    {
        if (Common.CheckPetCollectNum(battleAnimal[num].petNum) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind))
        {
            battleAnimal[num].attributeText.GetComponent<BattleTextAim>().SetAimValue(battleAnimal[num].comboAim);
        }
    }

    private void InitAllyCombos()
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            InitAllyCombo(battleAllyCnt);
        }
    }

    private void InitAllyCombo(int num)
    {
        if (Common.CheckPetCollectNum(battleAnimal[num].petNum) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind))
        {
            battleAnimal[num].comboAim = 0;
        }
    }

    /// <summary>
    /// There is no outcome check here, unlike ApplyEnemyCombos, because this runs only after the
    /// player hits the circle.
    /// </summary>
    private void ApplyAllyCombos(int combo)
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            ApplyAllyCombo(battleAllyCnt, combo);
        }
    }

    private void ApplyAllyCombo(int num, int combo)
    {
        if (Common.CheckPetCollectNum(battleAnimal[num].petNum) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind) && CheckAllyLife(num) && battleAnimal[num].petAttribute == rhythmAllyColor[combo])
        {
            battleAnimal[num].comboAim++;
        }
    }

    /// <summary>
    /// Besides CheckEnemyLife, candidates need a positive maximum health. An empty pool returns
    /// PET_ASSIGN_NULL, the same marker the enemy side uses.
    /// </summary>
    private int RandomAllyTarget(int num)
    {
        int[] enemyCandidates = new int[Common.PET_ENEMY_MAX];
        int enemyCandidateCnt = 0;

        for (int battleEnemyCnt = 0; battleEnemyCnt < Common.PET_ENEMY_MAX; battleEnemyCnt++)
        {
            if (Common.CheckMissionAnimalKind(battleEnemy[battleEnemyCnt].petKind) && CheckEnemyLife(battleEnemyCnt) && battleEnemy[battleEnemyCnt].petHealth > 0)
            {
                enemyCandidates[enemyCandidateCnt] = battleEnemyCnt;
                enemyCandidateCnt++;
            }
        }
        if (enemyCandidateCnt > 0)
        {
            return enemyCandidates[Random.Range(0, enemyCandidateCnt)];
        }
        else
        {
            return Common.PET_ASSIGN_NULL;
        }
    }

    /// <summary>
    /// True while any ally slot is alive; false leads to STATUS_LOSE.
    /// </summary>
    private bool CheckAllyLifes()
    {
        for (int battleAllyCnt = 0; battleAllyCnt < Common.PET_ASSIGN_MAX; battleAllyCnt++)
        {
            if (CheckAllyLife(battleAllyCnt))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Alive means a valid slot index, a valid kind and current health above zero. Unlike the other
    /// ally guards, this does not check petNum.
    /// </summary>
    private bool CheckAllyLife(int num)
    {
        if (Common.CheckAnimalAssign(num) && Common.CheckMissionAnimalKind(battleAnimal[num].petKind) && battleAnimal[num].petHealthAim > 0)
        {
            return true;
        }
        return false;
    }

}
