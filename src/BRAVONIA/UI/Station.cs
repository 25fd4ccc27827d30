/*
 * Garage scene singleton: Awake publishes the instance and finds a Hand when none is assigned.
 * SetGarageLevel records the level and swaps the background sprite plus the Spine skeleton data of
 * the gun and saw hands for that level.
 */
using UnityEngine;
using BRAVONIA.Share;
using Spine.Unity;

namespace BRAVONIA.UI
{

    public class Station : MonoBehaviour
    {
        public static Station single;
        public Transform sceneJointPosition;
        public Transform carPosition;
        public Hand changeCarHand;
        public MachineHandControl changeGunHand;
        public MachineHandControl changeSawHand;

        public int currentLevel = 1;
        public SpriteRenderer BG;
        public Sprite[] bgSprites;
        public SkeletonDataAsset[] GunHandData;
        public SkeletonDataAsset[] SawHandData;

        public GameObject scenePai;
        public ParkStage parkStage;

        // Use this for initialization
        void Awake()
        {
            single = this;
            if (changeCarHand == null)
            {
                InGame.CheckAndFindObjectOfType<Hand>(ref changeCarHand);
            }
        }
        void Start()
        {

        }

        [ContextMenu("TestChange")]
        public void TestChange()
        {
            SetGarageLevel(currentLevel);
        }



        public void SetGarageLevel(int level = 1)
        {
            currentLevel = level;

            SetBG(level);
            SetHand(level);
        }

        void SetBG(int level = 1)
        {
            // Levels are one-based: level 1 uses index 0. Each array must have at least `level`
            // entries.
            BG.sprite = bgSprites[level - 1];
        }

        void SetHand(int level = 1)
        {
            SkeletonAnimation gunHandSkelResource = changeGunHand.GetComponent<SkeletonAnimation>();
            gunHandSkelResource.skeletonDataAsset = GunHandData[level - 1];
            // Reset rebuilds the skeleton from the newly assigned data asset. Without it the old
            // skeleton would stay on screen.
            gunHandSkelResource.Reset();
            SkeletonAnimation sawHandSkelResource = changeSawHand.GetComponent<SkeletonAnimation>();
            sawHandSkelResource.skeletonDataAsset = SawHandData[level - 1];
            sawHandSkelResource.Reset();
        }



    }
}
