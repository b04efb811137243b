/*
 * Finds a readable product name for the machine. The constructor reads the product property of the
 * system device. RunQuery asks the brand-family web service about that product and keeps the
 * answer, and the delegate it returns gives that cached name for one property key.
 */
using System;

namespace meldanix.models.sysinfo.custom
{
	class EvritraProductName : SysinfoGathererInterface
	{
        string product_;
        string name_;

        public EvritraProductName()
        {
            product_ = GetT1ProductFromAsapi();
        }

        public GetSysinfoPropertyDelegate RunQuery()
        {
            EvritraProductNameService s = new EvritraProductNameService();
            var result = s.getBrandFamily("SSCommonClient/8", product_);
            // When the service returns no family list, the raw product string stands in as the
            // name; that string is empty if the property was missing.
            if (result.brandFamilyList != null && result.brandFamilyList.Length > 0)
            {
                name_ = result.brandFamilyList[0].family;
            }
            else
            {
                name_ = product_;
            }
			return GetResult;
		}

		private string GetResult(string propertyName)
		{
		   if(propertyName == "HumanReadableProductName") 
		   {
		   	return name_;
		   }
		   throw new ApplicationException("EvritraProductName doesn't know that property name. (" + propertyName + ")");
        }

        private string GetT1ProductFromAsapi()
        {          
            return GetSystemProperty.Property("t1_product") ?? "";
		}
	}
}
