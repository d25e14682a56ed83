/// <summary>
/// The loop guide's milestones: the tutorial step at which each function opens.
/// </summary>
public class LoopGuideQuene
{
    /// <summary>
    /// Each milestone aliases a TutorialPhase member by name, so it follows that member if
    /// TutorialPhase is renumbered.
    /// </summary>
    public static class TutorialPhaseID
    {
        public const TutorialPhase TUTORIAL_PHASE_FINISH_ARMS_PROPERTY_STEP = TutorialPhase.TUTORIAL_PLAYERUPGRADE;
        /// <summary>
        /// Storage lock uses the wait phase of the weapon upgrade, while parts switching uses the
        /// upgrade phase itself.
        /// </summary>
        public const TutorialPhase TUTORIAL_PHASE_STORAGE_LOCK = TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT;
        public const TutorialPhase TUTORIAL_PHASE_SWITCH_PARTS = TutorialPhase.TUTORIAL_WEAPONUPGRADE;
        public const TutorialPhase TUTORIAL_PHASE_SHOP_OPEN = TutorialPhase.TUTORIAL_BUYGRENADESWAIT;
        /// <summary>
        /// Skills two to four open at the wait phases of their buy steps, and skill five at the
        /// free-move wait.
        /// </summary>
        public const TutorialPhase TUTORIAL_PHASE_SKILL2 = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
        public const TutorialPhase TUTORIAL_PHASE_SKILL3 = TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT;
        public const TutorialPhase TUTORIAL_PHASE_SKILL4 = TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT;
        public const TutorialPhase TUTORIAL_PHASE_SKILL5 = TutorialPhase.TUTORIAL_FREEMOVEWAIT;
        public const TutorialPhase TUTORIAL_PHASE_63 = TutorialPhase.TUTORIAL_PVP;
        /// <summary>
        /// The loop guide counts as done at TutorialPhase.TUTORIAL_END.
        /// </summary>
        public const TutorialPhase TUTORIAL_PHASE_FINISHED = TutorialPhase.TUTORIAL_END;
    }
}
