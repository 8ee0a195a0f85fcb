using Galdalor.Sesam.HydroMesh.Geometries;


namespace Galdalor.Sesam.HydroMesh.Models
{
	public interface IWaterlineExtensions
	{
		/// <summary>
		/// Call this before reading any extension, since each one is built from the waterline and
		/// its collection.
		/// </summary>
		void SetWaterline(IWaterline waterline, IWaterlines waterlines);

		IPolyline AftExtension { get; }

		IPolyline ForwardExtension { get; }

		bool HasTransomTriangle { get;  }

		/// <summary>
		/// Only meaningful when HasTransomTriangle is true.
		/// </summary>
		IPolyline TriangleAfterTransom { get; }

		IPolyline WakeSheetEdge { get; }

		IPolyline ExtendedPolyline { get; }
        /// <summary>
        /// This is hyprid approach, also used for CalTKGH, for sharp waterline without gap closing there would be conflictions.
        /// </summary>
        IPolyline SubLineWithoutTransom { get; }

		bool HasMissingPanelAtStern { get; }

		bool MissingPanelAtSternAsTransom { get; }

        /// <summary>
        /// Works out the aft extension ahead of the final value exposed by AftExtension.
        /// </summary>
        IPolyline AftExtension_PreCalc();
    }
}
