/*
 * Copies a surface mesh patch's meshing settings to the clipboard as XML text, and applies such
 * text to another patch. Both methods use the DataFormat name, so Apply finds only data stored
 * under that name. Apply overwrites each field, tracks whether any value differed, and regenerates
 * the mesh once at the end when something changed.
 */
using Galdalor.Sesam.HydroMesh.Models;
using Galdalor.Sesam.HydroMesh.Serialization;
using Galdalor.Sesam.HydroMesh.Utils;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace HydroMeshSetup.DomainLayer
{
    public static class SurfaceMeshPatchSerializer
    {
        /// <summary>
        /// Custom clipboard format name. Data placed on the clipboard by other programs under
        /// standard formats is not seen by ApplyClipboardSetting.
        /// </summary>
        public static readonly string DataFormat = "SurfaceMeshPatchSerializerFormat";
        #region Serialization
        public static void SerializeIntoClipboard(SurfaceMeshPatch patch)
        {
            SurfaceMeshPatchSetting surfaceMeshPatchSetting = new SurfaceMeshPatchSetting()
            {
                Algorithm = patch.Algorithm,
                BoundaryConditions = patch.BoundaryConditions,
                Columns = patch.Columns,
                Rows = patch.Rows,
                CircumferentialA = patch.CircumferentialA,
                CircumferentialC = patch.CircumferentialC,
                RadialA = patch.RadialA,
                RadialC = patch.RadialC,
                StretchMethod = patch.StretchMethod
            };

            using (MemoryStream ms = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(SurfaceMeshPatchSetting));
                serializer.Serialize(ms, surfaceMeshPatchSetting);
                // XmlSerializer leaves the stream position at the end, so the stream must be
                // rewound here. Without it, ReadToEnd would return nothing and an empty string
                // would go to the clipboard.
                ms.Flush(); ms.Seek(0, SeekOrigin.Begin);
                using(StreamReader reader = new StreamReader(ms))
                {
                    // The XML is stored as a plain string, and the apply side turns it back into a
                    // StringReader.
                    Clipboard.SetData(DataFormat, reader.ReadToEnd());
                }
            }
        }

        public static bool ApplyClipboardSetting(SurfaceMeshPatch patch)
        {
            bool dataChanged = false;
            try
            {
                if (Clipboard.ContainsData(DataFormat))
                {
                    var serializer = new XmlSerializer(typeof(SurfaceMeshPatchSetting));
                    using StringReader reader = new StringReader(Clipboard.GetData(DataFormat).ToString());
                    // If the clipboard text deserializes to anything other than a
                    // SurfaceMeshPatchSetting, the patch is left untouched and false is returned.
                    if (serializer.Deserialize(reader) is SurfaceMeshPatchSetting patchSetting)
                    {
                        // The loop count comes from the clipboard's array and is used to index the
                        // target patch's array. If the target has fewer boundary conditions, the
                        // indexing throws. The catch below then absorbs the error, the fields
                        // already written stay written, UpdateMesh is skipped, and the flag
                        // collected so far is returned.
                        for (int index = 0; index < patchSetting.BoundaryConditions.Length; index++)
                        {
                            // Doubles are compared with IsClose, so a difference caused only by
                            // rounding does not count as a change. Every field is assigned either
                            // way. With |=, the flag stays true once any field differs.
                            dataChanged |= !MathUtil.IsClose(patch.BoundaryConditions[index].StretchP, patchSetting.BoundaryConditions[index].StretchP);
                            patch.BoundaryConditions[index].StretchP = patchSetting.BoundaryConditions[index].StretchP;

                            dataChanged |= !MathUtil.IsClose(patch.BoundaryConditions[index].StretchGrowthRatio, patchSetting.BoundaryConditions[index].StretchGrowthRatio);
                            patch.BoundaryConditions[index].StretchGrowthRatio = patchSetting.BoundaryConditions[index].StretchGrowthRatio;

                            dataChanged |= patch.BoundaryConditions[index].Direction != patchSetting.BoundaryConditions[index].Direction;
                            patch.BoundaryConditions[index].Direction = patchSetting.BoundaryConditions[index].Direction;
                        }
                        dataChanged |= !MathUtil.IsClose(patch.RadialC, patchSetting.RadialC);
                        patch.RadialC = patchSetting.RadialC;

                        dataChanged |= !MathUtil.IsClose(patch.RadialA, patchSetting.RadialA);
                        patch.RadialA = patchSetting.RadialA;

                        dataChanged |= !MathUtil.IsClose(patch.CircumferentialC, patchSetting.CircumferentialC);
                        patch.CircumferentialC = patchSetting.CircumferentialC;

                        dataChanged |= !MathUtil.IsClose(patch.CircumferentialA, patchSetting.CircumferentialA);
                        patch.CircumferentialA = patchSetting.CircumferentialA;

                        dataChanged |= patch.Rows != patchSetting.Rows;
                        patch.Rows = patchSetting.Rows;

                        dataChanged |= patch.Columns != patchSetting.Columns;
                        patch.Columns = patchSetting.Columns;

                        dataChanged |= patch.Algorithm != patchSetting.Algorithm;
                        patch.Algorithm = patchSetting.Algorithm;

                        dataChanged |= patch.StretchMethod != patchSetting.StretchMethod;
                        patch.StretchMethod = patchSetting.StretchMethod;

                        // UpdateMesh runs at most once, after every field is set, so the mesh is
                        // built from the complete new settings. If every value matched, no rebuild
                        // happens.
                        if (dataChanged)
                        {
                            patch.UpdateMesh();
                        }
                    }

                }
            }
            catch(Exception ex)
            {
                // Non-fatal errors, such as malformed XML, are absorbed. When deserialization
                // fails, nothing has been assigned yet, so the method returns false.
                if(ex.IsFatal())
                    throw;
            }
            return dataChanged;
        }
        #endregion
    }
}
