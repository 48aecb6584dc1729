/*
 * Packs textures into shared 2048x2048 atlas textures grouped by scene name and hands out sprites
 * cut from them, counting references to each. The public Add overloads hash the image bytes with
 * MD5 and pass them to the private Add, which reuses a sprite with the same hash in that scene or
 * else inserts the pixels into the first atlas whose packer finds room, creating a new atlas when
 * none does. Three static collections are kept in step: the per-scene atlas lists, the list of all
 * sprite metas and the sprite-to-meta map; each AtlasMeta also maps urls to sprites for GetByUrl.
 * Remove decrements the count and, at zero, frees the rectangle, unlinks the meta and destroys the
 * atlas once it holds no sprites. Pixel uploads are batched through AtlasMeta.Apply and
 * FrameDelayCall.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using ScScripts.Common;
namespace RuntimeAtlas
{ 
    public class AtlasManager
    {
        /// <summary>
        /// Centre pivot shared by every sprite created from an atlas.
        /// </summary>
        private static Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Atlases for each scene in creation order; Add tries them first to last when placing a
        /// new texture.
        /// </summary>
        static DictionaryView<string, ListView<AtlasManager.AtlasMeta>> sceneAtlasSort = new DictionaryView<string, ListView<AtlasMeta>>();
        static ListView<AtlasManager.SpriteMeta> allsprites = new ListView<SpriteMeta>();
        /// <summary>
        /// Lets Remove find the meta for a sprite it is given.
        /// </summary>
        static DictionaryView<Sprite, AtlasManager.SpriteMeta> spriteToMeta = new DictionaryView<Sprite, SpriteMeta>();
        /// <summary>
        /// Row is a / w and column is the remainder, so with w=4, a=9 gives row 2, column 1.
        /// PixelData is indexed by a, so the source must be w pixels wide and hold at least w*h
        /// pixels. A pixel exactly on the circle's edge is kept.
        /// </summary>
        public static Texture2D CalculateTexture(int h, int w, float r, float cx, float cy, Texture2D sourceTex)
        {
            
            Color[] PixelData = sourceTex.GetPixels(0, 0, sourceTex.width, sourceTex.height);
            Texture2D target = new Texture2D(w, h);
            for (int a = 0; a < h * w; a++)
            {
                int row = Mathf.FloorToInt(a / w);
                int column = Mathf.FloorToInt(a - row * w);

                if ((r * r) >= (column - cx) * (column - cx) + (row - cy) * (row - cy))
                {

                    target.SetPixel(column, row, PixelData[a]);
                }

                else
                {
                    target.SetPixel(column, row, Color.clear);
                }
            }
            // Without Apply, the SetPixel changes are not uploaded to the GPU.
            target.Apply();
            return target;
        }

        /// <summary>
        /// forceSquare is not read here.
        /// </summary>
        static Sprite Add(Texture2D tex ,string md5, string sceneName, string url, bool forceSquare=false)
        {
            if (!sceneAtlasSort.ContainsKey(sceneName))
            {
                AtlasMeta atmeta = new AtlasMeta();
                var sceneAtlasList = new ListView<AtlasMeta>();
                sceneAtlasList.Add(atmeta);
                sceneAtlasSort.Add(sceneName, sceneAtlasList);
            }
            var sceneAtlases = sceneAtlasSort[sceneName];
            AtlasMeta atlasMeta=null;
            Rect rect = new Rect();
            SpriteMeta meta = null;
            for (int i = 0; i < sceneAtlases.Count; ++i)
            {
                var sprites = sceneAtlases[i].sprites;
                var spriteslen = sprites.Count;
                for(int j = 0; j < spriteslen; ++j)
                {
                    if(sprites[j].md5str == md5)
                    {
                        meta = sprites[j];
                        break;
                    }
                }
            }
            SpriteMeta spriteMeta;
            if (meta == null)
            {
                for (int i = 0; i < sceneAtlases.Count; ++i)
                {
                    // A zero width or height from Insert is taken as no room in this atlas.
                    rect = sceneAtlases[i].packer.Insert(tex.width, tex.height, AtlasPacker.FreeRectChoiceHeuristic.RectBestAreaFit);
                    if (rect.width != 0f && rect.height != 0f)
                    {
                        atlasMeta = sceneAtlases[i];
                        break;
                    }
                }
                // No existing atlas had room, so a fresh one is added to the scene's list.
                if (atlasMeta == null)
                {
                    atlasMeta = new AtlasMeta();
                    sceneAtlases.Add(atlasMeta);
                    rect = atlasMeta.packer.Insert(tex.width, tex.height, AtlasPacker.FreeRectChoiceHeuristic.RectBestAreaFit);
                }
                Color[] pixels = tex.GetPixels();
                // The rect has the texture's own size because Insert was asked for tex.width by
                // tex.height.
                atlasMeta.atlas.SetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height, pixels);
                // Upload is deferred so several inserts can share one Apply.
                atlasMeta.Apply();
                spriteMeta=new SpriteMeta(atlasMeta, rect, sceneName, url);
                spriteMeta.md5str = md5;
                atlasMeta.sprites.Add(spriteMeta);
                allsprites.Add(spriteMeta);
                spriteToMeta.Add(spriteMeta.sprite, spriteMeta);
            }
            else
            {
                // A reused sprite gets the extra url registered on its atlas for GetByUrl and in
                // its own list so Remove can unregister it.
                if (!meta.atlas.urlSort.ContainsKey(url))
                {
                    meta.atlas.urlSort.Add(url, meta);
                    meta.urls.Add(url);
                }
                spriteMeta = meta;
            }
            // New and reused sprites both gain one view, so each Add needs a matching Remove.
            spriteMeta.viewnum++;
            return spriteMeta.sprite;
        }

        public static ListView<AtlasMeta> Get(string sceneName)
        {
            if (!sceneAtlasSort.ContainsKey(sceneName))
            {
                return null;
            }
            else
            {
                return sceneAtlasSort[sceneName];
            }
        }

        public static Sprite Add(Texture2D tex, string sceneName, string url = null, bool forceSquare = false)
        {
            // Textures with identical raw data share one sprite within a scene.
            string md5 = md5Data(tex.GetRawTextureData());
            return Add(tex, md5, sceneName, url, false);
        }

        /// <summary>
        /// The encoded file bytes are hashed, so identical files share a sprite. The temporary
        /// texture is destroyed once its pixels are copied into the atlas.
        /// </summary>
        public static Sprite Add(byte[] data, string sceneName, string url = null ,bool forceSquare = false)
        {
            string md5 = md5Data(data);
            // LoadImage replaces the 0x0 size with the image's own.
            Texture2D t = new Texture2D(0,0, TextureFormat.RGB24, false, false);
            t.LoadImage(data);
            Sprite result = Add(t,md5, sceneName, url, false);
            UnityEngine.Object.Destroy(t);
            return result;
        }

        /// <summary>
        /// A hit counts as a reference like Add does and needs a matching Remove; unknown scenes or
        /// urls return null without counting.
        /// </summary>
        public static Sprite GetByUrl(string sceneName, string url)
        {
            if (!sceneAtlasSort.ContainsKey(sceneName))
            {
                return null;
            }
            else
            {
                var sceneAtlases = sceneAtlasSort[sceneName];
                for (int i = 0; i < sceneAtlases.Count; ++i)
                {
                    if (sceneAtlases[i].urlSort.ContainsKey(url))
                    {
                        SpriteMeta spriteMeta = sceneAtlases[i].urlSort[url];
                        spriteMeta.viewnum++;
                        return spriteMeta.sprite;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the hash as 32 lowercase hex characters.
        /// </summary>
        static string md5Data(byte[] Bytes)
        {
            
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            
            byte[] hashedDataBytes = md5Hasher.ComputeHash(Bytes);
            StringBuilder hex = new StringBuilder();
            foreach (byte i in hashedDataBytes)
            {
                hex.Append(i.ToString("x2"));
            }
            return hex.ToString();
        }

        static ListView<SpriteMeta> waitToFree = new ListView<SpriteMeta>();
        /// <summary>
        /// Sprites not made by Add are ignored. At zero views the rect goes back to the packer's
        /// free list, all its urls are dropped, and an atlas left without sprites is removed from
        /// its scene and destroyed; the scene entry goes when its last atlas does.
        /// </summary>
        public static void Remove(Sprite sprite)
        {
            if (spriteToMeta.ContainsKey(sprite))
            {
                SpriteMeta meta = spriteToMeta[sprite];
                meta.viewnum--;
                if (meta.viewnum == 0)
                {
                    meta.atlas.packer.freeRectangles.Add(meta.rect);
                    meta.atlas.sprites.Remove(meta);
                    allsprites.Remove(meta);
                    spriteToMeta.Remove(sprite);
                    for (int i = 0; i < meta.urls.Count; ++i)
                    {
                        meta.atlas.urlSort.Remove(meta.urls[i]);
                    }
                    if (meta.atlas.sprites.Count == 0)
                    {
                        sceneAtlasSort[meta.scene].Remove(meta.atlas);
                        if(sceneAtlasSort[meta.scene].Count == 0)
                        {
                            sceneAtlasSort.Remove(meta.scene);
                        }
                        meta.atlas.Dispose();
                    }
                    meta.Dispose();
                }
            }
        }

        

        /// <summary>
        /// One packed region of an atlas; viewnum is its reference count and urls lists every url
        /// that resolves to it.
        /// </summary>
        public class SpriteMeta
        {
            public Rect rect;
            public AtlasMeta atlas;
            public string scene;
            public Sprite sprite;
            public int viewnum = 0;
            public string md5str; 
            public ListView<string> urls = new ListView<string>();
            public SpriteMeta(AtlasMeta atlas, Rect rect, string scene, string url = null)
            {
                this.atlas = atlas;
                this.rect = rect;
                this.scene = scene;
                // A url given at creation is registered on the atlas straight away.
                if (url != null) { atlas.urlSort[url] = this; urls.Add(url); }
                // The sprite draws from the shared atlas texture at rect.
                sprite = Sprite.Create(atlas.atlas, rect, AtlasManager.pivot);
            }
            public void Dispose()
            {
                atlas = null;
                scene = null;
                // Only the sprite is destroyed; the atlas texture stays, since other sprites may
                // use it.
                UnityEngine.Object.Destroy(sprite);
                sprite = null;
            }
        }
        /// <summary>
        /// One 2048x2048 RGB24 atlas texture, the packer that tracks its free space, and the
        /// sprites and urls placed in it.
        /// </summary>
        public class AtlasMeta
        {
            public ListView<SpriteMeta> sprites = new ListView<SpriteMeta>();
            public string scene;
            public Texture2D atlas;
            public AtlasPacker packer;
            public DictionaryView<string,SpriteMeta> urlSort = new DictionaryView<string, AtlasManager.SpriteMeta>();
            /// <summary>
            /// Counts Apply calls since the last UpdateAtlas.
            /// </summary>
            public int applyNum = 0;
            public AtlasMeta( )
            {
                packer = new AtlasPacker(2048, 2048, false);
                atlas = new Texture2D(2048, 2048, TextureFormat.RGB24, false, false);
            }
            public void UpdateAtlas()
            {
                // Reset first so the next Apply registers a new UpdateAtlas.
                applyNum = 0;
                atlas.Apply();
            }
            public void Apply()
            {
                // Only the first Apply since the last UpdateAtlas registers it, so a burst of
                // inserts leads to one upload.
                if (applyNum == 0)
                {
                    FrameDelayCall.Add(UpdateAtlas, 1);
                }
                applyNum++;
            }
            public void Dispose()
            {
                // Destroying the texture invalidates any sprite still cut from it.
                packer = null;
                UnityEngine.Object.Destroy(atlas);
                atlas = null;
                sprites = null;
                urlSort = null;
            }
        }
    }
}
