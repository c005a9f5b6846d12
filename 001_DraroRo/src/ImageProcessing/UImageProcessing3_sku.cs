/*
 * SKU tab of ImageProcessing3_combi, a control docked into its tabPage2. It lists the SKUs of the
 * products it is given, one row each: the product's outid and the SKU name (the part of each
 * listSkuNames entry before "**"). The editor reads nothing back from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraroRo;

namespace ImageProcessing
{
    public partial class UImageProcessing3_sku : UserControl
    {
        public UImageProcessing3_sku(List<StepTranferEntity> pEntityList, string pdic_path, bool pMain, bool pbCheckMain)
        {
            InitializeComponent();
            foreach (StepTranferEntity entity in pEntityList)
            {
                if (entity.listSkuNames == null) continue;
                foreach (string sku in entity.listSkuNames)
                {
                    string[] parts = sku.Split(new string[] { "**" }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length > 0)
                    {
                        dv_Sku.Rows.Add(entity.outid, parts[0]);
                    }
                }
            }
        }
    }
}
