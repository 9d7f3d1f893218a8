/*
 * Regenerates thumbnails for every image under a folder below the site root, walking subfolders
 * depth first. The constructor fixes the starting folder in physicalPath.
 * ReGetThumbnailImageOfPath lists that folder's subfolders and files through
 * GetDirectiorisAndFiles and hands each image to SFile. For any other entry it stores the entry in
 * physicalPath and calls itself. An error on one entry is logged and the walk moves on to the
 * next.
 */
using System;
using System.IO;

using FenbeNor.Components;

namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 重新创建缩略图
    /// </summary>
    public class ReGetThumbnailImage
    {
        private string path = "";
        private string physicalPath = "";
        /// <summary>
        /// Entries whose lowercased name equals this value are not descended into, so a folder
        /// named "small" in any letter case is skipped.
        /// </summary>
        private string removeDir = "small";
        public ReGetThumbnailImage(string _path)
		{
            path = _path;
            physicalPath = Sit.SiteRootAndPath + path;
		}
        /// <summary>
        /// 按指定目录生成新的缩略图
        /// </summary>
        public void ReGetThumbnailImageOfPath()
        {
            string[] files = GetDirectiorisAndFiles(physicalPath);
            if (files != null)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // Pauses 30 ms per entry, so a folder of 1,000 entries adds about 30 seconds
                    // on top of the thumbnail work.
                    System.Threading.Thread.Sleep(30);
                    try
                    {
                        if (SFile.CheckImageType(files[i]))
                        {
                            SFile sf = new SFile();
                            sf.GetThumbnailImage(files[i]);
                            SFile.AppendLog((files[i] + "已生成！ "));
                        }
                        else
                        {
                            if (removeDir != Path.GetFileName(files[i]).ToLower())
                            {
                                // The field doubles as the recursion argument; the loop keeps its
                                // own files array, so overwriting the field here does not disturb
                                // the remaining entries of the current level.
                                physicalPath = files[i];
                                ReGetThumbnailImageOfPath();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SFile.AppendLog(ex.GetBaseException().ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 取得文件集合
        /// </summary>
        /// <param name="_path">物理目录</param>
        /// <returns>文件</returns>
        private string[] GetDirectiorisAndFiles(string _path)
        {
            string[] directs;
            if (System.IO.Directory.Exists(_path))
            {
                try
                {
                    directs = System.IO.Directory.GetDirectories(_path);
                }
                catch
                {
                    directs = null;
                }
            }
            else
            {
                directs = null;
            }
            string[] files = SFile.GetFilesForDirectory(_path);

            string[] totalPaths;
            if (directs != null)
            {
                if (files != null)
                {
                    // Joins both arrays and splits them back into one list with directories first,
                    // e.g. two folders and one file give three entries.
                    string tpaths = string.Join("|", directs) + "|" + string.Join("|", files);
                    char[] spli = { '|' };
                    totalPaths = tpaths.Split(spli);
                }
                else
                {
                    totalPaths = directs;
                }
            }
            else
            {
                totalPaths = files;
            }
            return totalPaths;
        }
    }
}
