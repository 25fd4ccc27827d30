/*
 * A marker object whose visibility is set by SetRedPoint, tagged with the refit category it
 * belongs to.
 */
using UnityEngine;
using System;

namespace BRAVONIA.UI
{
    public class RefitRedPoint : MonoBehaviour
    {
        public void SetRedPoint(bool _Show = true)
        {
            // Any exception is swallowed. The fallback retries the same SetActive through
            // transform.gameObject, and a failure there is ignored too.
            try
            {
                if (this.gameObject != null)
                {
                    this.gameObject.SetActive(_Show);
                }

            }
            catch (Exception)
            {
                try
                {
                    if (this != null)
                    {
                        GameObject markerObject = this.transform.gameObject;
                        if (markerObject != null)
                        {
                            markerObject.SetActive(_Show);
                        }
                    }

                }
                catch
                {
                }
            }

        }
        public RefitButton.RefitType refitType;
    }
}
