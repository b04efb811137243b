/*
 * Maps an asapi TestResult to a display colour, a 16x16 icon and a text by testing it against each
 * known result in turn with operatorEquals. PASS and COMPLETED share the pass colour and icon. Any
 * result matching none of the checks gets the NA colour or icon.
 */
using System.Drawing;
using asapi;
using meldanix.models.properties;

namespace meldanix.models.script {
	public class TestResultUtility {
		public static Color GetColorFromTestResult(TestResult testResult) {					
			if (testResult.operatorEquals(TestResult.PASS())) {
				return AppSetting.COLORS_TESTRESULT_PASS.ColorValue;
			}
			if (testResult.operatorEquals(TestResult.COMPLETED())) {
				return AppSetting.COLORS_TESTRESULT_PASS.ColorValue;
			}
			if (testResult.operatorEquals(TestResult.FAIL())) {
				return AppSetting.COLORS_TESTRESULT_FAIL.ColorValue;
			}
			if (testResult.operatorEquals(TestResult.CANNOTRUN())) {
				return AppSetting.COLORS_TESTRESULT_CANNOTRUN.ColorValue;
			}
			if (testResult.operatorEquals(TestResult.USERABORTED())) {
				return AppSetting.COLORS_TESTRESULT_USERABORTED.ColorValue;
			}
			if (testResult.operatorEquals(TestResult.TESTINGINPROGRESS())) {
				return AppSetting.COLORS_TESTRESULT_TESTINGINPROGRESS.ColorValue;
			}
			return AppSetting.COLORS_TESTRESULT_NA.ColorValue;
		}

		/// <summary>
		/// The 16x16 icon of a result, by the same grouping as the colours above.
		/// </summary>
		public static Image GetImage16FromTestResult(TestResult testResult) {
			if (testResult.operatorEquals(TestResult.PASS()) || testResult.operatorEquals(TestResult.COMPLETED())) {
				return ImageManager.GetImage16("pass");
			}
			if (testResult.operatorEquals(TestResult.FAIL())) {
				return ImageManager.GetImage16("fail");
			}
			if (testResult.operatorEquals(TestResult.CANNOTRUN())) {
				return ImageManager.GetImage16("cannotrun");
			}
			if (testResult.operatorEquals(TestResult.USERABORTED())) {
				return ImageManager.GetImage16("useraborted");
			}
			if (testResult.operatorEquals(TestResult.TESTINGINPROGRESS())) {
				return ImageManager.GetImage16("testinginprogress");
			}
			return ImageManager.GetImage16("na");
		}

		public static string GetTestResultString(asapi.TestResult result) {
			// Compares enumValue rather than using operatorEquals. A result still in progress
			// shows the localized name of UNKNOWNERROR; any other result shows its own localized
			// name.
			return result.enumValue() != TestResult.TESTINGINPROGRESS().enumValue() ? result.localizedName() : TestResult.UNKNOWNERROR().localizedName();
		}
	}
}
