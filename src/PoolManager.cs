/*
 * Keeps per-type pools of reusable objects, each created through its type's public parameterless
 * constructor. Preloading fills a type's pool once; GetItem hands out the first unused object or
 * grows the pool, and ReleaseItem marks an object free again by Equals lookup. A type must be
 * preloaded before GetItem, ReleaseItem or GetContents, since they index the dictionary directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tellaro {
    class PoolManager {
        class PoolItem {
            public object item;
            public bool used;
        }

        Dictionary<Type, List<PoolItem>> pools = new Dictionary<Type, List<PoolItem>>();

        #region Constructors
        public PoolManager() {
        }
        #endregion
        #region Methods

        #region Preloading
        public void PreloadType(Type t) {
            PreloadType(t, 1);
        }
        public void PreloadType(Type t, int numToLoad) {
            // A type already pooled is left unchanged, so a later preload with a larger count adds
            // nothing.
            if (!pools.ContainsKey(t)) {
                pools.Add(t, new List<PoolItem>());
                for (int i = 0; i < numToLoad; i++) {
                    pools[t].Add(new PoolItem() { item = this.GetDefaultObject(t), used = false });
                }
            }
        }
        public void PreloadType<T>() {
            this.PreloadType<T>(1);
        }
        public void PreloadType<T>(int numToLoad) {
            PreloadType(typeof(T), numToLoad);
        }
        #endregion

        #region Private Methods
        private object GetDefaultObject(Type t) {
            Type[] constructorArguments = new Type[0];
            // An empty argument array selects the public parameterless constructor; a type without
            // one yields null, and the Invoke call then throws.
            var constructor = t.GetConstructor(constructorArguments);
            return constructor.Invoke(null);
        }
        #endregion

        #region Getting/Releasing Pool Objects
        public T GetItem<T>() {
            return (T)this.GetItem(typeof(T));
        }
        public object GetItem(Type t) {
            var pool = pools[t];
            for (int i = 0; i < pool.Count(); i++) {
                var item = pool[i];
                if (!item.used) {
                    item.used = true;
                    return item.item;
                }
            }

            // Items all used, if execution has gotten here, we need to make a new one
            var defaultObject = this.GetDefaultObject(t);

            // Stored already marked used, so each call made while every item is taken grows the
            // pool by one.
            pool.Add(new PoolItem() { item = defaultObject, used = true });

            return defaultObject;
        }
        public void ReleaseItem<T>(T releasedItem) {
            var poolItem = pools[typeof(T)].Find(x => x.item.Equals(releasedItem));
            poolItem.used = false;
        }
        #endregion


        public List<T> GetContents<T>() {
            return pools[typeof(T)].Select(x => (T)x.item).ToList();
        }
        #endregion
    }
}
