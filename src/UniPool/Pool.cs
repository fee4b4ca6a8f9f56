using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniPool
{
	public class Pool<T> : MonoBehaviour where T : PoolInstance
	{
		// The scene's inactive instance that new ones are copied from.
		public T model;

		Stack<T> free;

		protected virtual void Awake()
		{
			free = new Stack<T>();
		}

		protected T CreatePoolInstance()
		{
			T item = null;
			while(item == null && free.Count > 0)
			{
				item = free.Pop();
			}
			if(item == null)
			{
				item = Instantiate(model);
			}
			item.pool = i => free.Push((T)i);
			item.gameObject.SetActive(true);
			return item;
		}
	}

	public class PoolInstance : MonoBehaviour
	{
		// Hands the instance back to the pool that made it.
		internal Action<PoolInstance> pool;

		public void DestroyPoolInstance()
		{
			gameObject.SetActive(false);
			if(pool != null)
			{
				pool(this);
				pool = null;
			}
		}
	}
}
