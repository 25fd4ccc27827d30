// Replacement of I2 MiniGames: a prize wheel that spins over time and stops on a reward picked by the rewards' probabilities.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace I2.MiniGames
{
    /// <summary>A game of chance over the rewards below it.</summary>
    public class MiniGame : MonoBehaviour
    {
        public List<MiniGame_Reward> _Rewards = new List<MiniGame_Reward>();

        /// <summary>Collects the rewards among the children, in hierarchy order.</summary>
        public virtual void SetupGame()
        {
            _Rewards.Clear();
            _Rewards.AddRange(GetComponentsInChildren<MiniGame_Reward>(true));
        }

        public virtual void StartRound()
        {
        }

        /// <summary>Index of a reward drawn with UnityEngine.Random, weighted by Probability; -1 when none can win.</summary>
        public int PickRewardIndex()
        {
            float total = 0;
            foreach (MiniGame_Reward reward in _Rewards)
            {
                total += Mathf.Max(0, reward.Probability);
            }
            if (total <= 0)
            {
                return -1;
            }
            float roll = UnityEngine.Random.value * total;
            int last = -1;
            for (int i = 0; i < _Rewards.Count; i++)
            {
                float p = Mathf.Max(0, _Rewards[i].Probability);
                if (p <= 0)
                {
                    continue;
                }
                last = i;
                roll -= p;
                if (roll < 0)
                {
                    return i;
                }
            }
            return last;
        }
    }

    /// <summary>One prize of a MiniGame. Execute is called when the prize is won.</summary>
    public class MiniGame_Reward : MonoBehaviour
    {
        public float Probability = 1;
        public UnityEvent _OnRewarded = new UnityEvent();

        public virtual void Execute(MiniGame game)
        {
            _OnRewarded.Invoke();
        }
    }

    /// <summary>A slot of the prize wheel; the project adds its own fields in src.</summary>
    public partial class PrizeWheel_Reward : MiniGame_Reward
    {
    }

    /// <summary>
    /// StartRound picks the winning slot, raises _OnStartSpinning and turns _Wheel for _SpinTime
    /// seconds of unscaled time (it runs while the game is paused), stopping with the slot at the
    /// top; then it raises _OnFinishSpinning with the slot's index and executes the slot's reward.
    /// </summary>
    public class PrizeWheel : MiniGame
    {
        public Transform _Wheel;
        public float _SpinTime = 3;
        public int _Turns = 4;
        public UnityEvent _OnStartSpinning = new UnityEvent();
        public UnityEvent<int> _OnFinishSpinning = new UnityEvent<int>();

        [NonSerialized] bool spinning;
        [NonSerialized] int winner;
        [NonSerialized] float elapsed;
        [NonSerialized] float startAngle;
        [NonSerialized] float endAngle;

        public override void StartRound()
        {
            if (spinning)
            {
                return;
            }
            winner = PickRewardIndex();
            if (winner < 0)
            {
                Debug.LogError("PrizeWheel: no reward can be won");
                return;
            }
            startAngle = _Wheel != null ? _Wheel.localEulerAngles.z : 0;
            endAngle = startAngle + 360f * _Turns + Mathf.Repeat(winner * 360f / _Rewards.Count - startAngle, 360f);
            elapsed = 0;
            spinning = true;
            _OnStartSpinning.Invoke();
        }

        void Update()
        {
            if (!spinning)
            {
                return;
            }
            elapsed += Time.unscaledDeltaTime;
            float t = _SpinTime > 0 ? Mathf.Clamp01(elapsed / _SpinTime) : 1;
            float eased = 1 - (1 - t) * (1 - t) * (1 - t);
            if (_Wheel != null)
            {
                Vector3 euler = _Wheel.localEulerAngles;
                _Wheel.localEulerAngles = new Vector3(euler.x, euler.y, Mathf.Lerp(startAngle, endAngle, eased));
            }
            if (t >= 1)
            {
                spinning = false;
                _OnFinishSpinning.Invoke(winner);
                _Rewards[winner].Execute(this);
            }
        }
    }
}
