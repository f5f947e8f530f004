/*
 * Keeps five static image lists, one per ImageTypes value, picked by casting the enum to int.
 * Callers fill a list with Add, read entries back by position with GetImage, and empty a list with
 * DestroyAll, which disposes each image first.
 */
using System.Collections;

namespace Chords
{
	public static class DisplayImages
	{
        public enum ImageTypes : int
        {
            KeySignature = 0,
            BassTone = 1,
            MelodyTone = 2,
            MatchingChords = 3,
            TaggedChords = 4,
        }

        public static ArrayList[] imageslist;
        static DisplayImages()
        {
            imageslist = new ArrayList[5]; // one for every imageType
            imageslist[0] = new ArrayList();
            imageslist[1] = new ArrayList();
            imageslist[2] = new ArrayList();
            imageslist[3] = new ArrayList();
            imageslist[4] = new ArrayList();
        }
        public static System.Drawing.Image GetImage(ImageTypes type, int index)
        {
            try
            {
                // Any failure, such as an index out of range or an entry that is not an Image, is
                // caught and yields null.
                return (System.Drawing.Image)imageslist[(int)type][index];
            }
            catch { return null; }
        }
        public static void DestroyAll(ImageTypes type)
        {
            // The foreach casts every entry to Image, so an object of another type stored through
            // Add throws here before Clear runs.
            foreach (System.Drawing.Image img in imageslist[(int)type])
            {
                img.Dispose();                    
            }         
            imageslist[(int)type].Clear();
        }

        public static void Add(ImageTypes type, object obj)
        {
            imageslist[(int)type].Add(obj);
        }
	}
}
