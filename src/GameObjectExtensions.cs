/*
 * Extension helpers that walk a GameObject and its Transform children depth-first. One writes a
 * sorting layer name to every Renderer in the tree, two read the first sorting layer found, and
 * one trims the instantiation suffix from a name. The readers check the object itself before its
 * children, in Transform order, and stop at the first Renderer they meet.
 */
using UnityEngine;

public static class GameObjectExtensions {
    //Set layer recursively (childs also get same SortingLayer)
    public static void SetLayerRecursive(this GameObject go, string sortingLayerName)
    {
        Renderer r;
        if ((r = go.renderer) != null)
        {
            r.sortingLayerName = sortingLayerName;
        }
        foreach (Transform child in go.transform)
        {
            SetLayerRecursive(child.gameObject, sortingLayerName);
        }
    }
    //Get the SortingLayer ID, parents firsts
    public static int GetSortingLayerIDRecursive(this GameObject obj)
    {
        Renderer r;
        if ((r = obj.renderer) != null)
        {
            return r.sortingLayerID;
        }
        foreach (Transform child in obj.transform)
        {
            int id = 0;
            // A child subtree with no Renderer answers -1, so the loop moves on to the next child,
            // and the first id that is not -1 wins.
            if ((id = GetSortingLayerIDRecursive(child.gameObject)) != -1)
            {
                return id;
            }
        }
        return -1;
    } 
    //Get SortingLayer name
    public static string GetSortingLayerRecursive(this GameObject obj)
    {
        Renderer r;
        if ((r = obj.renderer) != null)
        {
            return r.sortingLayerName;
        }
        foreach (Transform child in obj.transform)
        {
            string layerName = string.Empty;
            if ((layerName = GetSortingLayerRecursive(child.gameObject)) != string.Empty)
            {
                return layerName;
            }
        }
        return string.Empty;
    }
    //GetgameObject Name (clean Clone tag)
    public static string GetGameObjectName(this GameObject g)
    {
        if (g.name.Contains("(Clone)"))
        {
            // Cuts at the first '(' anywhere in the name, so "Tree(Clone)" gives "Tree" and "Box
            // (1)(Clone)" gives "Box " with its trailing space.
            return g.name.Substring(0, g.name.IndexOf('('));
        }
        return g.name;

    }
}
