/*
 * Pools instances of a template component. Initialize hides the template. InstantiateTemplate
 * reuses a pooled instance or clones the template, resets it as last child under the template's
 * parent, and records it in items. Clear hides every recorded instance and either pools or
 * destroys it. Without Initialize, pooled stays false, so Clear destroys.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Template<T> where T: MonoBehaviour
{
    public readonly List<T> items = new List<T>();
    public readonly Stack<T> pool = new Stack<T>();
    public bool pooled { get; private set; }

    public T template;

    public void Initialize(bool pooled = true)
    {
        this.pooled = pooled;
        template.gameObject.SetActive(false);
    }

    public void Clear()
    {
        foreach (T rec in items)
        {
            rec.gameObject.SetActive(false);
            if (!pooled) Object.Destroy(rec.gameObject);
            else pool.Push(rec);
        }
        items.Clear();
    }

    public T InstantiateTemplate()
    {
        T item;
        if (pool.Count > 0) item = pool.Pop();
        else item = Object.Instantiate(template);

        Transform t = item.transform;
        t.SetParent(template.transform.parent);
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localRotation = Quaternion.identity;
        t.SetAsLastSibling();
        item.gameObject.SetActive(true);
        items.Add(item);
        return item;
    }
}
