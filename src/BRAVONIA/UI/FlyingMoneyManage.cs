// Flies copies of a reward icon to the target its path type names (coin counter, boost bar, lottery tickets).
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace BRAVONIA.UI
{
    public enum FlyPathType
    {
        Coin,
        BoostUse,
        LotteryUse,
    }

    public class FlyingMoneyManage : MonoBehaviour
    {
        [Serializable]
        public class FlyPath
        {
            public FlyPathType type;
            public Transform target;
        }

        static FlyingMoneyManage single;
        public List<FlyPath> paths = new List<FlyPath>();

        void Awake()
        {
            single = this;
        }

        public static FlyingMoneyManage GetSigleton()
        {
            return single;
        }

        /// <summary>
        /// An active copy beside the original (same parent and place), also when the original is
        /// hidden.
        /// </summary>
        public static GameObject CopyObj(GameObject obj)
        {
            GameObject copy = Instantiate(obj, obj.transform.parent);
            copy.transform.position = obj.transform.position;
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// After delay a copy of obj flies to the path's target in flyTime (unscaled), then it is
        /// removed, the particle plays there if asked, and onArrive runs.
        /// </summary>
        public void PlayAnim(GameObject obj, FlyPathType type, float flyTime, float delay = 0, Action onArrive = null, bool hideOrigin = false, bool playParticle = false, ParticleSystem particle = null)
        {
            Transform target = paths.Find(p => p.type == type).target;
            GameObject copy = CopyObj(obj);
            if (hideOrigin)
            {
                obj.SetActive(false);
            }
            copy.transform.DOMove(target.position, flyTime).SetDelay(delay).SetUpdate(true).OnComplete(() =>
            {
                Destroy(copy);
                if (playParticle && particle != null)
                {
                    UIParticlesManage.single.PlayParticle(target.position, particle, target);
                }
                if (onArrive != null)
                {
                    onArrive();
                }
            });
        }
    }
}
