/*
 * Keeps a particle system moving while the game's time scale is zero by stepping it by hand with
 * real time. Awake caches the ParticleSystem and starts the clock. Update takes a step each frame
 * but only simulates when timeScale is about zero.
 */
using UnityEngine;
public class RealTimeParticle : MonoBehaviour
{

    public bool useUnscaleDelta = true;


    ParticleSystem _particle;
    float _deltaTime;

    float _timeAtLastFrame;

    public void Reset()
    {
        GetRequireComponent();
    }

    private void Awake()
    {
        if(_particle==null)
        {
            GetRequireComponent();
        }
        _timeAtLastFrame = Time.realtimeSinceStartup;

    }


    void GetRequireComponent()
    {
        _particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_particle == null)
        {
            return;
        }
        if (useUnscaleDelta)
        {
            _deltaTime = Time.unscaledDeltaTime;
        }
        else
        {
            // This path measures its own real-time step, from Awake on the first frame.
            _deltaTime = (Time.realtimeSinceStartup - _timeAtLastFrame);
            _timeAtLastFrame = Time.realtimeSinceStartup;
        }


        if (Mathf.Abs(Time.timeScale) < 1e-6)
        {

            // With restart false the system advances from its current state instead of rewinding,
            // and withChildren false leaves child systems alone.
            _particle.Simulate(_deltaTime, false, false);
            _particle.Play();
        }

    }
}
