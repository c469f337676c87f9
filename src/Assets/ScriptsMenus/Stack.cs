/*
 * Builds a centered row of slot images, each an empty sprite with a full sprite at the same spot.
 * UpdateStackChild then shows the first fullElements slots as full. CreateStackChild must run
 * before UpdateStackChild, which reads the arrays it fills and expects the same maxElements.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace GUIUtils
{
    [AddComponentMenu("Scripts/GUI/Stack")]
    public class Stack : MonoBehaviour
    {
        public int spacing;

        private GameObject[] childFull;
        private GameObject[] childEmpty;

        public void DestroyChild()
        {
            // The child count is read once before the loop starts.
            for (int i = 0, n = transform.childCount; i < n; ++i)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        private GameObject CreateChild(GameObject prefab, Sprite sprite, int index, int maxElements, int width)
        {
            GameObject instance = Instantiate(prefab);

            Image image = instance.GetComponent<Image>();

            image.sprite = sprite;

            image.SetNativeSize();

            // Offsets center the row. With 5 elements, width 20 and spacing 4, index 0 has offset
            // -2 and sits at x -48. An even count such as 4 gives offsets -2 to 1.
            int offset = index - (maxElements/2);
            instance.transform.SetParent(transform, false);
            instance.transform.localPosition = new Vector3(offset * width + (offset * spacing), 0, 0);

            return instance;
        }

        public void CreateStackChild(int fullElements, int maxElements, int width, GameObject prefab, Sprite full, Sprite empty, bool pulsingEmpty)
        {
            DestroyChild();

            childFull = new GameObject[maxElements];
            childEmpty = new GameObject[maxElements];

            for (int i = 0; i < maxElements; ++i)
            {
                // The empty image is created first and the full one after it, so the full one
                // draws on top.
                childEmpty[i] = CreateChild(prefab, empty, i, maxElements, width);

                if(pulsingEmpty)
                {
                    // Pulsing is added to empty slots so they scale between 1 and 1.5 times their
                    // size, rising over 0.25 seconds, each starting at a random phase.
                    Pulsing pulsing = childEmpty[i].AddComponent<Pulsing>();
                    pulsing.scale = 0.5f;
                    pulsing.duration = 0.5f;
                }

                childFull[i] = CreateChild(prefab, full, i, maxElements, width);
            }
        }

        public void UpdateStackChild(int fullElements, int maxElements)
        {
            for (int i = 0; i < maxElements; ++i)
            {
                childFull[i].SetActive(i < fullElements);
                childEmpty[i].SetActive(i >= fullElements);
            }
        }
    }
}
