/*
 * Starts a drive scan of a given type, or stops caching, observer scanning or both, through the
 * disk scanner manager. Nothing happens unless the disk scanner setting is enabled. The drive
 * letter and scan type matter only for Start; the three stop values choose which manager calls
 * run.
 */
using meldanix.models.properties;
using PelviMex.Actions;

namespace meldanix.controllers.actions.utility
{
	internal class ToggleDiskScanner : IAction
	{
		public enum ScanType
		{
			Cache,
			ObserverScanning
		}

		public enum ToggleParameters
		{
			Start,
			StopCache,
			StopObserverScanning,
			StopAll
		}

		private readonly string m_driveLetter;
		private readonly ToggleDiskScanner.ToggleParameters m_toggleParam;
		private readonly ToggleDiskScanner.ScanType m_scantype;

		public ToggleDiskScanner(string driveletter, ToggleDiskScanner.ScanType scan, ToggleDiskScanner.ToggleParameters param)
		{
			m_driveLetter = driveletter;
			m_toggleParam = param;
			m_scantype = scan;
		}
		private void StopScanning()
		{
			if (m_toggleParam == ToggleDiskScanner.ToggleParameters.StopAll)
			{
				MainController.Instance.DiskScannerManager.Stop();
				MainController.Instance.DiskScannerManager.StopCaching();
			}
			else if (m_toggleParam == ToggleDiskScanner.ToggleParameters.StopCache)
			{
				MainController.Instance.DiskScannerManager.StopCaching();
			}
			else if (m_toggleParam == ToggleDiskScanner.ToggleParameters.StopObserverScanning)
			{
				MainController.Instance.DiskScannerManager.Stop();
			}
			else
			{
				// This branch is reached only by a value outside the defined enum, such as a cast
				// integer, because Start is handled before StopScanning is called.
				throw new System.Exception("Broken Logic");
			}
		}
		private void StartScanning()
		{
			if (m_scantype == ToggleDiskScanner.ScanType.Cache)
			{
				MainController.Instance.DiskScannerManager.Start(m_driveLetter, DiskScannerManager.ScanType.Cache);
			}
			else
			{
				// Any scan type other than Cache maps to observer scanning.
				MainController.Instance.DiskScannerManager.Start(m_driveLetter, DiskScannerManager.ScanType.ObserverScanning);
			}
		}
		public void Execute()
		{
			// When the setting is off, both starting and stopping are skipped.
			if (AppSetting.DISKSCANNER_ENABLED.BoolValue)
			{
				if (m_toggleParam == ToggleDiskScanner.ToggleParameters.Start)
				{
					StartScanning();
				}
				else
				{
					StopScanning();
				}
			}
		}
		public bool CanExecute()
		{
			return true;
		}

		public bool CacheAction()
		{
			return false;
		}

		public string HeaderString
		{
			get { return "ToggleDiskScanner"; }
		}
	}
}
