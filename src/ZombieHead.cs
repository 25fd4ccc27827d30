/*
 * Breaks a zombie's head by hiding it and turning on its chip objects. BreakHead also shows the
 * break effect and scatters each chip with a random push and spin. BreakHeadNoForce hides the
 * effect and lets the chips fall.
 */
using UnityEngine;

public class ZombieHead : MonoBehaviour
{
    public GameObject[] headChips;
    public GameObject breakEffect;
    void Start()
    {

    }
    public void BreakHead()
    {
        this.gameObject.SetActive(false);
        breakEffect.SetActive(true);
        for (int index = 0; index < headChips.Length; index++)
        {
            headChips[index].SetActive(true);

            // An angle in [0, π] aims each push into the upper half-plane, with a strength from
            // 0.5 to 1 and a small random spin.
            float angle = Random.Range(0, Mathf.PI);
            float power = Random.Range(0.5f, 1f);
            headChips[index].GetComponent<Rigidbody2D>().AddTorque(Random.Range(0.0f, 0.1f), ForceMode2D.Impulse);
            headChips[index].GetComponent<Rigidbody2D>().AddForce(new Vector2(power * Mathf.Cos(angle), power * Mathf.Sin(angle)), ForceMode2D.Impulse);
        }
    }
    public void BreakHeadNoForce()
    {
        // Unlike BreakHead, this hides the effect, and no force is added, so the chips drop under
        // physics alone.
        breakEffect.SetActive(false);
        this.gameObject.SetActive(false);
        for (int index = 0; index < headChips.Length; index++)
        {
            headChips[index].SetActive(true);
        }
    }
}
