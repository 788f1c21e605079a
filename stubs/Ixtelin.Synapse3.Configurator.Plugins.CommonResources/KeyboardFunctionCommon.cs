// Stand-in for the Synapse 3 host's Ixtelin.Synapse3.Configurator.Plugins.CommonResources.KeyboardFunctionCommon (keeps the keyboard-function keys of a device's buttons and the key being recorded).
using System;
using System.Collections.Generic;
using Contract.MappingsLib;
using Ixtelin.Synapse3.ButtonAssignment;

namespace Ixtelin.Synapse3.Configurator.Plugins.CommonResources
{
	public class KeyboardFunctionCommon
	{
		private readonly Action enableCancelSave;
		private readonly Action disableCancelSave;
		private readonly Dictionary<Tuple<string, bool>, string> assignmentValues = new Dictionary<Tuple<string, bool>, string>();
		private Tuple<string, bool> recordingButton;
		private string recordedKey = string.Empty;

		/// <summary>
		/// Takes the page's actions that enable and disable its Cancel/Save buttons.
		/// </summary>
		public KeyboardFunctionCommon(Action enableCancelSave, Action disableCancelSave)
		{
			this.enableCancelSave = enableCancelSave;
			this.disableCancelSave = disableCancelSave;
		}

		/// <summary>
		/// Keeps the keyboard-function key text of a button (normal or Hypershift layer).
		/// </summary>
		public void SetKeyboardFunctionAssignmentValue(Mapping mapping, string keyboardValue, string buttonKey)
		{
			assignmentValues[Tuple.Create(buttonKey, mapping.IsHyperShift)] = keyboardValue;
		}

		/// <summary>
		/// Opens the key recording for a button and returns its keyboard-function key text (empty if it has none).
		/// </summary>
		public string GetKeyboardFunctionAssignmentValue(ButtonKeyAssignment buttonKey)
		{
			recordingButton = Tuple.Create(buttonKey.ButtonKey, buttonKey.IsHyperShift);
			recordedKey = string.Empty;
			string value;
			return assignmentValues.TryGetValue(recordingButton, out value) ? value : string.Empty;
		}

		/// <summary>
		/// Whether a button's key recording is open.
		/// </summary>
		public bool IsKeyRecordingSelected()
		{
			return recordingButton != null;
		}

		/// <summary>
		/// Takes the key text recorded in the key box: a key enables Cancel/Save, none disables them.
		/// </summary>
		public void SetTextBoxKey(string key)
		{
			recordedKey = key ?? string.Empty;
			if (recordedKey.Length > 0)
			{
				enableCancelSave();
			}
			else
			{
				disableCancelSave();
			}
		}

		/// <summary>
		/// The recorded key goes into the mapping being saved: keeps it as the button's key text and closes the recording.
		/// </summary>
		public void UpdateKeyboardFunctionMapping(Mapping mapping)
		{
			if (recordingButton != null && recordedKey.Length > 0)
			{
				assignmentValues[Tuple.Create(recordingButton.Item1, mapping.IsHyperShift)] = recordedKey;
			}
			recordingButton = null;
			recordedKey = string.Empty;
		}
	}
}
