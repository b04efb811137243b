/*
 * Shows one month between two arrow buttons and lets the user step back or forward by 30 days.
 * Every change goes through the CurrentMonth setter, from a button click or from outside. The
 * setter widens the bounds to include the new date, rewrites the label, re-enables the arrows and
 * raises OnMonthPickerChanged. Dates are compared as yyyyMMdd numbers, so time of day is ignored.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using meldanix.models.properties;
using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls
{
    public partial class MonthPicker : UserControl
    {
        private DateTime currentMonthDateTime;
        private DateTime lowerBoundDateTime;
        private DateTime upperBoundDateTime;

        /// <summary>
        /// The "y" standard format is the culture's year-month pattern, so the label shows month
        /// and year only.
        /// </summary>
        private string dateFormat = "y";
        public MonthPicker()
        {
            InitializeComponent();
            currentMonthDateTime = DateTime.Now;
            
            setMonthLabel();

         

            lowerBoundDateTime = new DateTime(2007, 1, 1);
            upperBoundDateTime = new DateTime(2025, 1, 1);

            
            // Heights are multiplied by the factor from UtilDPIFactor.getDPIFactor and truncated
            // to int, since AutoScaleMode is None and nothing else scales the designer height of
            // 22.
            leftArrowButton.Height = (int)(leftArrowButton.Height * UtilDPIFactor.getDPIFactor());
            rightArrowButton.Height = (int)(rightArrowButton.Height * UtilDPIFactor.getDPIFactor());
        }

        public DateTime LowerBoundMonth
        {
            get
            {
                return lowerBoundDateTime;
            }
            set
            {
                lowerBoundDateTime = value;
            }
        }
        public DateTime UpperBoundMonth
        {
            get
            {
                return upperBoundDateTime;
            }
            set
            {
                upperBoundDateTime = value;
            }
        }

        public DateTime CurrentMonth
        {
            get
            {
                return currentMonthDateTime;
            }
            set
            {
                // As yyyyMMdd numbers, dates sort in calendar order: 2007-01-01 becomes 20070101,
                // which is less than 20241115 for 2024-11-15.
                uint valueUInt = Convert.ToUInt32(value.ToString("yyyyMMdd"));
                uint lowerBoundUInt = Convert.ToUInt32(lowerBoundDateTime.ToString("yyyyMMdd"));
                uint upperBoundUInt = Convert.ToUInt32(upperBoundDateTime.ToString("yyyyMMdd"));
                // An out-of-range value is not rejected; the nearer bound moves to it, so the
                // bounds contain the current month after this setter runs.
                if (valueUInt < lowerBoundUInt)
                {
                    LowerBoundMonth = value;
                }
                if (valueUInt > upperBoundUInt)
                {
                    UpperBoundMonth = value;
                }



                currentMonthDateTime = value;
                setMonthLabel();
                UpdateButtons();

                if (OnMonthPickerChanged != null)
                {
                    MonthPickerEventArgs mE = new MonthPickerEventArgs();
                    mE.DateTime = currentMonthDateTime;
                    OnMonthPickerChanged(this, mE);
                }
            }
        }



        private void UpdateButtons()
        {
            uint currentMonthUInt = Convert.ToUInt32(currentMonthDateTime.ToString("yyyyMMdd"));
            // The left arrow is disabled when one more click, which subtracts 30 days, would land
            // before the lower bound. For example, 2007-01-20 gives 2006-12-21, which is below
            // 20070101.
            uint leftArrowPressedMonthUInt = Convert.ToUInt32(currentMonthDateTime.AddDays(-30).ToString("yyyyMMdd"));
            uint lowerBoundMonthUInt = Convert.ToUInt32(lowerBoundDateTime.ToString("yyyyMMdd"));
            uint upperBoundMonthUInt = Convert.ToUInt32(upperBoundDateTime.ToString("yyyyMMdd"));

            if (leftArrowPressedMonthUInt < lowerBoundMonthUInt)
            {
                leftArrowButton.Enabled = false;
            }
            else
            {
                leftArrowButton.Enabled = true;
            }

            // The right arrow tests the current date itself, not the date 30 days ahead, and is
            // disabled once it is on or after the upper bound.
            if (currentMonthUInt >= upperBoundMonthUInt)
            {
                rightArrowButton.Enabled = false;
            }
            else
            {
                rightArrowButton.Enabled = true;
            }
        }
        private void leftArrowButton_Click(object sender, EventArgs e)
        {
            DateTime leftArrowPressedDateTime = currentMonthDateTime.AddDays(-30);
            CurrentMonth = leftArrowPressedDateTime;
        }

        private void rightArrowButton_Click(object sender, EventArgs e)
        {
            DateTime rightArrowPressedDateTime = currentMonthDateTime.AddDays(30);

            CurrentMonth = rightArrowPressedDateTime;
        }
        private void setMonthLabel()
        {
            // If the date 29 days earlier falls in another month, the label joins both months with
            // " / ". For example, 10 March gives a February date, so the label shows both February
            // and March.
            DateTime previousMonthDateTime = currentMonthDateTime.AddDays(-29);

            CultureInfo ci = CultureInfo.CurrentCulture;
            
            if(ci.ToString() == "zh-HK")
            {
                ci = new CultureInfo("zh-TW");
            }
            
            string curMonth = currentMonthDateTime.ToString(dateFormat, ci);

            monthLabel.Text = previousMonthDateTime.Month == currentMonthDateTime.Month ? curMonth : previousMonthDateTime.ToString(dateFormat, ci) + " / " + curMonth;
        }
        public event MonthPickerChanged OnMonthPickerChanged;
    }
    public class MonthPickerEventArgs : EventArgs
    {
        public DateTime DateTime;

        public MonthPickerEventArgs()
        {

        }


    }

}
