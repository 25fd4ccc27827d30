// Plays copies of UI particle effects at a point under a given parent.
using UnityEngine;

public class UIParticlesManage : MonoBehaviour
{
    public static UIParticlesManage single;
    public ParticleSystem congratulationParticle;
    public float lifeTime = 2f;

    void Awake()
    {
        single = this;
    }

    public void PlayParticle(Vector3 position, ParticleSystem particle, Transform parent)
    {
        ParticleSystem copy = Instantiate(particle, position, Quaternion.identity, parent);
        copy.gameObject.SetActive(true);
        copy.Play();
        Destroy(copy.gameObject, lifeTime);
    }
}
