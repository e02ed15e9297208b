/*
 * Serializable data for in-app purchases: named packages with store keys, and an ordered list of
 * blocks that can require a package by index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace InApp_ZenneTia
{
    [System.Serializable]
    public class InAppPackage
    {
        public string PackageName = "Pack";
        public string keyStore = "keyStore";
    }

    [System.Serializable]
    public class InAppBlocks
    {

        public GameObject block;
        public bool needPackage;
        /// <summary>
        /// Defaults to -1.
        /// </summary>
        public int packageID = -1;

    }


    [System.Serializable]
    public class Packages : ScriptableObject
    {
        [SerializeField]
        public List<InAppPackage> packages;
        public List<InAppBlocks> blocksOrder;

        void OnEnable()
        {
            // Each enable of the asset starts with a new, empty package list.
            packages = new List<InAppPackage>();
        }
    }
}
