using System.Collections.Generic;
using UnityEngine;
using System;
using ExtensityMethodLibrary;

/// <summary>
/// 目标层级名 应用的层级名，不可修改则为空
/// </summary>
public class SetSortingLayerAndOrder : MonoBehaviour
{
    /// <summary>
    /// An empty name makes SetSameSortingLayer do nothing.
    /// </summary>
    public string targetLayer = "";
    public List<RendererLayerAndOrder> rendererList = new List<RendererLayerAndOrder>();

    /// <summary>
    /// Stores a renderer together with the sorting layer and order to apply to it. The fields can
    /// be edited before SetLayerOrder pushes them to the renderer.
    /// </summary>
    [Serializable]
    public class RendererLayerAndOrder
    {
        public Renderer render;
        public string sortingLayerName;
        public int sortingOrder;

        public RendererLayerAndOrder()
        {
        }

        /// <summary>
        /// 此构造方法主要适用于在编辑器模式下的检测
        /// </summary>
        /// <param name="item"></param>
        public RendererLayerAndOrder(Renderer item)
        {
            // A null renderer leaves an entry with no values; SetLayerOrder then skips it.
            if (item == null)
            {
                return;
            }
            this.render = item;
            this.sortingLayerName = item.sortingLayerName;
            this.sortingOrder = item.sortingOrder;
        }


        /// <summary>
        /// 设置新的层级名和层级深度
        /// </summary>
        /// <param name="layerName"></param>
        /// <param name="order"></param>
        public void SetLayerOrder(string layerName, int order)
        {
            this.sortingLayerName = layerName;
            this.sortingOrder = order;
            SetLayerOrder();
        }

        /// <summary>
        /// 设置新的层级名
        /// </summary>
        /// <param name="layerName"></param>
        public void SetLayerOrder(string layerName)
        {
            this.sortingLayerName = layerName;
            SetLayerOrder();
        }

        /// <summary>
        /// 设置新的层级深度
        /// </summary>
        /// <param name="order"></param>
        public void SetLayerOrder(int order)
        {
            this.sortingOrder = order;
            SetLayerOrder();
        }

        /// <summary>
        /// 根据已经制定的层级名和层级深度设置目标的层的效果
        /// </summary>
        public void SetLayerOrder()
        {
            // Entries whose renderer was destroyed are skipped instead of throwing.
            if (this.render == null)
            {
                return;
            }
            else
            {
                this.render.sortingLayerName = this.sortingLayerName;
                this.render.sortingOrder = this.sortingOrder;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// 为了在编辑器组件中使用时，可以非常方便的刷新数据
    /// </summary>
    public void GetRendererList()
    {
        GetRendererList(ref rendererList, this.gameObject,true);
    }


    /// <summary>
    /// 为了在编辑器组件中使用时，可以非常方便的根据指定的层级名设置层,如果指定的层级名不是字符串时 则不做任何设置
    /// </summary>
    public void SetSameSortingLayer()
    {
        if (string.IsNullOrEmpty(targetLayer))
        {
            return;
        }
        // Only the layer name is applied; each entry keeps its stored order.
        SetLayerOrder(rendererList, targetLayer);
    }


    /// <summary>
    /// 获取目标项的所有Renderer组件的集合
    /// </summary>
    /// <param name="root"></param>
    /// <param name="includeInactive"></param>
    /// <returns></returns>
    public static List<RendererLayerAndOrder> GetRendererList(GameObject root, bool includeInactive)
    {
        List<RendererLayerAndOrder> result = new List<RendererLayerAndOrder>();
        GetRendererList(ref result, root, includeInactive);
        return result;
    }


    /// <summary>
    ///获取目标项的所有Renderer组件的集合
    /// </summary>
    /// <param name="root"></param>
    /// <param name="includeInactive"></param>
    /// <returns></returns>
    public static void GetRendererList(ref List<RendererLayerAndOrder> list, GameObject root, bool includeInactive)
    {
        // The list is emptied even when root is null, so a null root yields an empty list.
        list.Clear();
        if (root == null)
        {
            return;
        }
        List<Renderer> renderers = ExtensityMethod.GetComponentsInChildren<Renderer>(root, includeInactive);
        for (int i = 0; i < renderers.Count; i++)
        {
            list.Add(new RendererLayerAndOrder(renderers[i]));
        }
    }

    /// <summary>
    /// 根据集合不变 设置层级名与层级深度
    /// </summary>
    /// <param name="list"></param>
    /// <param name="layerName"></param>
    /// <param name="order"></param>
    public static void SetLayerOrder(List<RendererLayerAndOrder> list, string layerName, int order)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetLayerOrder(layerName, order);
        }
    }

    /// <summary>
    /// 根据集合不变 设置层级名
    /// </summary>
    /// <param name="list"></param>
    /// <param name="layerName"></param>
    public static void SetLayerOrder(List<RendererLayerAndOrder> list, string layerName)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetLayerOrder(layerName);
        }
    }

    /// <summary>
    /// 根据集合不变 设置层级深度
    /// </summary>
    /// <param name="list"></param>
    /// <param name="order"></param>
    public static void SetLayerOrder(List<RendererLayerAndOrder> list, int order)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetLayerOrder(order);
        }
    }

}
