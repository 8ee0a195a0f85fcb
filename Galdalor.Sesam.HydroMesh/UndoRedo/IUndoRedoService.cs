/*
 * Declares undo and redo for patch and splitting-curve edits, with ActionType naming the edit
 * categories. Undo and Redo each return an ActionResult.
 */
using Galdalor.Sesam.HydroMesh.Core.Controllers;
using Galdalor.Sesam.HydroMesh.Framework;

using Galdalor.Sesam.HydroMesh.Models;
using System;

namespace Galdalor.Sesam.HydroMesh.UndoRedo
{
	/// <summary>
	/// Inside this namespace, this delegate hides System.Action, so Action means a parameterless
	/// call that returns object.
	/// </summary>
	public delegate object Action();

	public enum ActionType
	{
		None = 0,
		AddRemovePatchSplittingCurves = 1,
		AddRemovePatches = 2,
		UpdatePatchSplittingCurves = 3,  // including updating maximum numbers
		UpdatePatchParameters = 4,       // including updating xy grid radio, boundary changes
		AddRemoveMirroredPatches = 5
	}


	public interface IUndoRedoService
	{
		ActionResult Undo();

		bool CanUndo();

		bool CanRedo();

		ActionResult Redo();
	}
}
