/*
 * MonoBehaviour that exposes itself through the static Instance once Start has run, and holds a
 * static dictionary of GameObject lists keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using LitJson;
using SdkConnect;
using Demo.Common.View;
using UnityEngine.SceneManagement;
using Demo.Common.Model;

namespace Demo.Lib{
	public class GlobalPoolManager:MonoBehaviour {

		//存放对象池的Hash表，该成员设为静态只有一个
		private static Dictionary<string,List<GameObject>> _pools = new Dictionary<string,List<GameObject>>();

		public static GlobalPoolManager Instance = null;
        
		// Use this for initialization
		void Start () {
			Instance = gameObject.GetComponent<GlobalPoolManager>();
		}

		// Update is called once per frame
		void Update () {

		}

	}
}
