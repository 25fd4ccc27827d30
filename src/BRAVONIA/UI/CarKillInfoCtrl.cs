/*
 * Shows a stack of kill badges that fade out and are removed one by one. AddKillInfo clones the
 * template `image`, picks a sprite by name and appends the clone to `infos`. Each frame, Update
 * lays the badges out on a diagonal, fades them using unscaled time, destroys the first one that
 * becomes invisible, and slides the container to match how many are left. ClearInfo destroys every
 * badge at once.
 */
using UnityEngine;
using BRAVONIA.Share;
using System.Collections.Generic;
using UnityEngine.UI;


namespace BRAVONIA.UI
{
    public class CarKillInfoCtrl : MonoBehaviour
    {


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            // With no badges left, the container snaps straight back to y = 0.
            if (infos.Count == 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            }

            else
            {
                // The container eases toward y = -0.6 * (count - 1), so 3 badges aim for -1.2. It
                // moves at a rate of 3 per second of unscaled time, so it keeps moving even while
                // the time scale is zero.
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, -0.6f * infos.Count + 0.6f, transform.localPosition.z), 3f * Time.unscaledDeltaTime);
                for (int i = 0; i < infos.Count; i++)
                {
                    if (infos[i] != null)
                    {
                        infos[i].transform.localPosition = new Vector3(i * 90, i * 23, 0);

                        // The fade has two speeds. Above alpha 0.9 it loses 0.05 per second, so a
                        // new badge at alpha 1 lingers for about 2 seconds. After that it loses 1
                        // per second and vanishes in roughly 0.9 seconds more. The RGB channels
                        // are set to white on every frame.
                        if (infos[i].color.a > 0.9f)
                        {
                            infos[i].color = new Color(1, 1, 1, infos[i].color.a - 0.05f * Time.unscaledDeltaTime);
                        }
                        else
                        {
                            infos[i].color = new Color(1, 1, 1, infos[i].color.a - 1 * Time.unscaledDeltaTime);
                        }

                        // The method returns right after a removal, so at most one badge is
                        // removed per frame. Before returning, the container moves up 90 units and
                        // the remaining badges are placed again from index 0.
                        if (infos[i].color.a <= 0)
                        {
                            Destroy(infos[i].gameObject);
                            infos.RemoveAt(i);
                            i--;
                            transform.Translate(0, 90, 0);
                            FreashPosition();
                            return;
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Badge i is placed at (90·i, 23·i). Unlike Update, this loop does not skip null entries.
        /// </summary>
        void FreashPosition()
        {
            for (int i = 0; i < infos.Count; i++)
            {
                infos[i].transform.localPosition = new Vector3(i * 90, i * 23, 0);
            }
        }

        /// <summary>
        /// An unknown name leaves the clone with the template's sprite. SetNativeSize then resizes
        /// the image to whatever sprite it holds.
        /// </summary>
        public void AddKillInfo(string infoName)
        {
            GameObject go = GameObject.Instantiate(image);

            go.SetActive(true);
            go.transform.SetParent(transform);
            go.transform.localScale = image.transform.localScale;
            Image infoImage = go.GetComponent<Image>();
            switch (infoName)
            {
                case "headshot":
                    infoImage.sprite = infoSprites[0];
                    break;
                case "decapotation":
                    infoImage.sprite = infoSprites[1];
                    break;
                case "doublekill":
                    infoImage.sprite = infoSprites[2];
                    break;
                case "triplekill":
                    infoImage.sprite = infoSprites[3];
                    break;
                default:
                    break;
            }
            infoImage.SetNativeSize();
            infos.Add(infoImage);
        }

        public List<Image> infos;

        public Sprite[] infoSprites;

        public GameObject image;

        int _number;

        /// <summary>
        /// Every non-null badge is destroyed and removed, and the index steps back after each
        /// removal. The final Clear drops any null entries that were skipped.
        /// </summary>
        public void ClearInfo()
        {
            for (int i = 0; i < infos.Count; i++)
            {
                if (infos[i] != null)
                {
                    Destroy(infos[i].gameObject);
                    infos.RemoveAt(i);
                    i--;
                }
            }
            infos.Clear();
        }
    }


}
