using System;
using System.Collections;
using System.Windows.Forms;

namespace 药品资质备案信息采集
{
    public static class Program
    {
        const string Usage = "用法: drug [--id ID] [--exported] [ENTRY]\n"
            + "      price [--id ID] [--exported] [--capsule] [ENTRY [ENTRY]]\n"
            + "ENTRY: 目录编号|目录名称|目录剂型|AKA090";

        [STAThread]
        static int Main(string[] args)
        {
            Form form = CreateForm(args);
            if (form == null)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// 按命令行建立备案表，参数不对时返回null
        /// </summary>
        public static Form CreateForm(string[] args)
        {
            if (args.Length == 0 || (args[0] != "drug" && args[0] != "price"))
                return null;
            bool bPrice = args[0] == "price";
            string sId = null;
            bool bExported = false, bCapsule = false;
            ArrayList leechdom = null;
            for (int i = 1; i < args.Length; i++)
            {
                string[] parts = args[i].Split('|');
                if (args[i] == "--id" && i + 1 < args.Length)
                    sId = args[++i];
                else if (args[i] == "--exported")
                    bExported = true;
                else if (args[i] == "--capsule" && bPrice)
                    bCapsule = true;
                else if (parts.Length == 4 && (leechdom == null || (bPrice && leechdom.Count < 2)))
                {
                    Global.LeechdomInfo li;
                    li.sCode = parts[0];
                    li.sName = parts[1];
                    li.sDosage = parts[2];
                    li.sAKA090 = parts[3];
                    if (leechdom == null)
                        leechdom = new ArrayList();
                    leechdom.Add(li);
                }
                else
                    return null;
            }
            if (bPrice)
                return new PriceFiling(sId, leechdom, bExported, bCapsule ? enumDrugType.SoftCapsule : enumDrugType.Compound);
            DrugFiling._DRUG_SAVE_FLAG = true;
            if (sId == null && leechdom == null)
                return new DrugFiling();
            return new DrugFiling(sId, leechdom, bExported);
        }
    }
}
