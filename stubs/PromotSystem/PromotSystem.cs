// Stand-in for the cross-promotion service (PromotSystem): there is nothing to promote, so no promotion is ever loaded or shown.
using UnityEngine;

namespace PromotSystem
{
    public enum DialogType
    {
        MoreGame
    }

    public class PromotSystemManagers
    {
        static PromotSystemManagers single;

        public static PromotSystemManagers Instance()
        {
            if (single == null)
            {
                single = new PromotSystemManagers();
            }
            return single;
        }

        /// <summary>Drops promoted games that are already installed; with nothing promoted there is nothing to drop.</summary>
        public void CheckAndRemoveInstallGames()
        {
        }

        public bool HadLoadPromot(DialogType type)
        {
            return false;
        }

        /// <summary>Shows a house ad when one is loaded; none ever is.</summary>
        public bool ShowHouseAd()
        {
            Debug.Log("[promot] no house ad to show");
            return false;
        }
    }

    public class PromotItem : MonoBehaviour
    {
        public bool IsPromotInfoReady()
        {
            return false;
        }
    }

    public class PromotVideoPlayer : MonoBehaviour
    {
        public bool isPlaying
        {
            get { return false; }
        }
    }

    public class MoreGameButton : MonoBehaviour
    {
        public DialogType dialogType = DialogType.MoreGame;
    }
}
