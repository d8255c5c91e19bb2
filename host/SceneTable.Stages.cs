using static Host.SceneBuilder;

namespace Host {

    /// <summary>The six stages: the stage base, each with the stage after it (DesertValley's leads home).</summary>
    public static partial class SceneTable {
        static void Melloween() {
            StageBase(Common.STAGES.STAGES_MELLOWEEN, Common.STAGES.STAGES_WOODIA);
            Fill();
        }

        static void Woodia() {
            StageBase(Common.STAGES.STAGES_WOODIA, Common.STAGES.STAGES_BAMBABA);
            Fill();
        }

        static void Bambaba() {
            StageBase(Common.STAGES.STAGES_BAMBABA, Common.STAGES.STAGES_WIZROCK);
            Fill();
        }

        static void Wizrock() {
            StageBase(Common.STAGES.STAGES_WIZROCK, Common.STAGES.STAGES_GRAVEYAR);
            Fill();
        }

        static void Graveyard() {
            StageBase(Common.STAGES.STAGES_GRAVEYAR, Common.STAGES.STAGES_DESERTVALLEY);
            Fill();
        }

        static void DesertValley() {
            StageBase(Common.STAGES.STAGES_DESERTVALLEY, Common.STAGES.STAGES_MAIN);
            Fill();
        }
    }
}
