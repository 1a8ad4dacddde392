/*
 * Spawns text labels under this object at given local positions and keeps their transforms, so
 * that SetChildsScale can later rescale all of them together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GraduationController : MonoBehaviour
{
    public const float START_POS = 12.5f;
    [SerializeField] private Text pf_graduation;

    List<Transform> _childTransforms = new List<Transform>();

    public void AddGraduation(Vector3 localPos,string text)
    {
        Text grad = Instantiate(pf_graduation, transform);
        grad.transform.localPosition = localPos;
        grad.text = text;

        // Only labels made through AddGraduation are tracked, so other children of this object are
        // never rescaled.
        _childTransforms.Add(grad.transform);
    }

    public void SetChildsScale(Vector3 Scale)
    {
        for(int i=0;i<_childTransforms.Count;i++)
        {
            _childTransforms[i].localScale = Scale;
        }
    }
}
