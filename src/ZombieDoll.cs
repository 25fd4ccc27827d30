/*
 * Runs the pooled ragdoll left by a dead zombie. Zombie spawns it, calls Reset and
 * SetSortingLayer, then one of the break methods. These move the parts to a new layer, disable
 * joints and play blood particles on timers, and the ragdoll despawns itself despawnTime seconds
 * after Reset.
 */
using PathologicalGames;
using UnityEngine;

public class ZombieDoll : MonoBehaviour
{
    public float changeLayerTime = 2;
    public float bodyBreakTime = 0.5f;
    public float despawnTime = 5f;
    public GameObject[] bodylist;
    public ZombieBodyReset[] resetList;
    public HingeJoint2D[] breakJointList;
    public ParticleSystem[] particle;
    public GameObject shotBlood;
    public ZombieHead head;
    [SerializeField]
    SpriteRenderer[] spriteRenderers;
    [SerializeField]
    bool hasGetItems;
    private void Awake()
    {
        GetChildItems();
    }
    [ContextMenu("GetChildItems")]
    private void GetChildItems()
    {
        // During play each child cache is gathered only on the first run or when it is empty. From
        // the context menu in the editor it is gathered again every time.
        if (!hasGetItems || resetList.Length == 0 || !Application.isPlaying)
        {
            resetList = transform.GetComponentsInChildren<ZombieBodyReset>();
        }
        if (!hasGetItems || particle.Length == 0 || !Application.isPlaying)
        {
            particle = transform.GetComponentsInChildren<ParticleSystem>();
        }
        // ChangeLayer is added to each body part only on the first run. Because hasGetItems is
        // serialized, a prefab prepared through the context menu already has them and skips this
        // in Awake.
        if (!hasGetItems)
        {
            for (int _index = 0; _index < bodylist.Length; _index++)
            {
                bodylist[_index].AddComponent<ChangeLayer>().shotBlood = shotBlood;
            }
        }
        if (!hasGetItems || spriteRenderers.Length == 0 || !Application.isPlaying)
        {
            spriteRenderers = transform.GetComponentsInChildren<SpriteRenderer>();
        }
        hasGetItems = true;
    }
    void OnEnable()
    {
    }
    void SpawnZombie()
    {
        // Returns the ragdoll to the pool; Reset schedules this call.
        PoolManager.Pools["Pool"].Despawn(this.transform);
    }
    public void SetSortingLayer(string layername)
    {
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].sortingLayerName = layername;
        }
    }
    public void Reset()
    {
        for (int index = 0; index < particle.Length; index++)
        {
            particle[index].Stop();
        }
        // Every part is reactivated before any part is reset, then velocities are zeroed and the
        // parts made shootable again for reuse from the pool.
        for (int _index = 0; _index < resetList.Length; _index++)
        {
            resetList[_index].SetActive();
        }

        for (int i = 0; i < resetList.Length; i++)
        {
            resetList[i].ResetBody();
        }
        for (int _index = 0; _index < bodylist.Length; _index++)
        {
            bodylist[_index].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            bodylist[_index].GetComponent<ChangeLayer>().canshot = true;
        }

        Invoke("SpawnZombie", despawnTime);
    }
    public void NoBreakBody()
    {
        ChangeLayer();
    }
    public void BreakBody()
    {
        ChangeLayer();
        // The layer change starts at once, and the joints give way bodyBreakTime seconds later.
        Invoke("BodyBreak", bodyBreakTime);
    }
    public void BreakAndChangeLayerNow()
    {
        // The head breaks without scattering. The joints start to break on the next Invoke update,
        // and 0.1 s later every part is moved to the "OnlyWithRoad" layer.
        head.BreakHeadNoForce();
        Invoke("ChangeLayer2", 0.1f);
        Invoke("BodyBreak2", 0f);
    }
    public void GunShot()
    {
        AddBodyForce();
        ChangeLayer();
        Invoke("BodyBreak", 0.2f);
    }
    public void GunShotHead()
    {
        head.BreakHead();
        ChangeLayer();
        Invoke("BodyBreak", 0.2f);
    }
    private void AddBodyForce()
    {
        // Gives one random jointed part an impulse of 50 along +x, then limits every part's speed
        // to 100 while keeping its direction.
        breakJointList[Random.Range(0, breakJointList.Length)].GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0), ForceMode2D.Impulse);
        for (int index = 0; index < bodylist.Length; index++)
        {
            if (bodylist[index].GetComponent<Rigidbody2D>().velocity.magnitude > 100)
            {
                bodylist[index].GetComponent<Rigidbody2D>().velocity = bodylist[index].GetComponent<Rigidbody2D>().velocity.normalized * 100f;
            }
        }
    }
    private void ChangeLayer()
    {
        for (int _index = 0; _index < bodylist.Length; _index++)
        {
            // Each part starts its layer change after its own random delay in [0,
            // changeLayerTime), so the parts switch at different times.
            bodylist[_index].GetComponent<ChangeLayer>().StartChangeLayer(Random.Range(0f, changeLayerTime) );
        }
    }
    public void SetCanNotShot()
    {
        for (int _index = 0; _index < bodylist.Length; _index++)
        {
            // Clears canshot on every part; Reset sets it back.
            bodylist[_index].GetComponent<ChangeLayer>().canshot = false;
        }
    }
    void BodyBreak()
    {
        for (int _index = 0; _index < breakJointList.Length; _index++)
        {
            breakJointList[_index].enabled = false;
        }
        for (int index = 0; index < particle.Length; index++)
        {
            // Each particle system plays with a one-in-two chance.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                particle[index].Play();
            }
        }
    }
    void BodyBreak2()
    {
        for (int _index = 0; _index < breakJointList.Length; _index++)
        {
            // Random.Range(0, 10) > 3 is true for 4 to 9, so each joint breaks with a 6-in-10
            // chance.
            if (Random.Range(0, 10) > 3)
            {
                breakJointList[_index].enabled = false;
            }
        }
        for (int index = 0; index < particle.Length; index++)
        {
            if (Random.Range(0f, 1f) > 0.5f)
            {
                particle[index].Play();
            }
        }
    }
    public void SetBodySpeed(Vector2 vec,bool isOnlyBody = false)
    {
        for (int _index = 0; _index < bodylist.Length; _index++)
        {
            if (isOnlyBody)
            {
                // Only the part named "boy_boby" gets the impulse.
                if (bodylist[_index].gameObject.name == "boy_boby")
                {
                    bodylist[_index].GetComponent<Rigidbody2D>().AddForce(vec, ForceMode2D.Impulse);
                }
            }
            else
            {
                // Every part moves in the given direction at 80% of its speed; for example (10, 0)
                // becomes (8, 0).
                bodylist[_index].GetComponent<Rigidbody2D>().velocity = vec.magnitude * 0.8f * vec.normalized;
            }
        }
    }

    void ChangeLayer2()
    {
        for (int _index = 0; _index < bodylist.Length; _index++)
        {
            // The parts and their children, and the root too, move to "OnlyWithRoad".
            bodylist[_index].SetLayerWithChild(LayerMask.NameToLayer("OnlyWithRoad"));
        }
        this.gameObject.layer = LayerMask.NameToLayer("OnlyWithRoad");
    }
}
