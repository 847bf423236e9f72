/*
 * Holds the client's option settings and moves them between memory and two XML files found by
 * appending configured names to Application_Path: an options file of flags, numbers, texts and
 * per-user group and order lists, and a communication file whose url element yields the server IP,
 * port and server name. Load replaces the shared StaticCoreClientOption with a new instance and
 * fills it, first through Load1 and then through Load2. Save writes that shared instance back the
 * same way, through Save1 then Save2, editing the existing documents in place rather than
 * rebuilding them. Callers read settings through StaticCoreClientOption, and both save steps
 * return without writing while it is null. Any exception is shown in a message box and stops the
 * remaining step.
 */
using System;
using System.Collections.Generic;
using CoreFS.CA06;
using System.Windows.Forms;
using System.Xml;

namespace Core.Mes.ClientManager
{
    public class CoreClientOption
    {
        /// <summary>
        /// Stays null unless assigned through UrlList; neither the load nor the save methods here
        /// read or fill it.
        /// </summary>
        private Dictionary<string, CommunicationConfig> urlList = null;
        private bool appRightMenuFlag = true;
        /// <summary>
        /// Defaults for a freshly built instance; Load1 uses 10, not 0, for an empty
        /// AppRightMenuNum element, so a loaded default and a constructed default differ.
        /// </summary>
        private int appRightMenuNum = 0;

        public CoreClientOption()
        {
        }

        /// <summary>
        /// Filled by Load2 from the url element and read by Save2 to rebuild it; all three stay
        /// strings, so the port is never checked to be numeric.
        /// </summary>
        private string commIP = "";
        private string commPort = "";
        private string commServer = "";

        /// <summary>
        /// 服务器通讯列表
        /// </summary>
        public Dictionary<string, CommunicationConfig> UrlList
        {
            get { return urlList; }
            set { urlList = value; }
        }

        public bool AppRightMenuFlag
        {
            get { return appRightMenuFlag; }
            set { appRightMenuFlag = value; }
        }
        public int AppRightMenuNum
        {
            get { return appRightMenuNum; }
            set { appRightMenuNum = value; }
        }

        /// <summary>
        /// 服务器IP
        /// </summary>
        public string CommIP
        {
            get { return commIP; }
            set { commIP = value; }
        }

        /// <summary>
        /// 端口
        /// </summary>
        public string CommPort
        {
            get { return commPort; }
            set { commPort = value; }
        }

        /// <summary>
        /// 服务器室名
        /// </summary>
        public string CommServer
        {
            get { return commServer; }
            set { commServer = value; }
        }

        /// <summary>
        /// Initialised from the global OpeBase.STATIC_IF_ONLINE when the instance is built, so a
        /// new instance starts with the current global value rather than a fixed default.
        /// </summary>
        bool if_Online = OpeBase.STATIC_IF_ONLINE;

        /// <summary>
        /// 是否在线
        /// </summary>
        public bool IF_Online
        {
            get { return if_Online; }
            set
            {
                // The setter keeps the field and the global in step; Load1 goes through this
                // setter, so loading the file also changes the global flag.
                if_Online = value;
                OpeBase.STATIC_IF_ONLINE = value;
            }
        }

        bool if_SavePasswd = false;
        /// <summary>
        /// 是否保存密码
        /// </summary>
        public bool IF_SavePasswd
        {
            get { return if_SavePasswd; }
            set { if_SavePasswd = value; }
        }

        bool if_OrgTree = true;
        /// <summary>
        /// 是否显示组织架构
        /// </summary>
        public bool IF_OrgTree
        {
            get { return if_OrgTree; }
            set { if_OrgTree = value; }
        }

        bool if_Schedule = true;
        /// <summary>
        /// 是否显示日程管理
        /// </summary>
        public bool IF_Schedule
        {
            get { return if_Schedule; }
            set { if_Schedule = value; }
        }

        bool if_Title = true;
        /// <summary>
        /// 是否显示公告栏
        /// </summary>
        public bool IF_Title
        {
            get { return if_Title; }
            set { if_Title = value; }
        }

        int scheHisDay = 7;
        /// <summary>
        /// 日程查看最近几天的处理信息
        /// </summary>
        public int ScheHisDay
        {
            get { return scheHisDay; }
            set { scheHisDay = value; }
        }

        bool if_ShowUserInfo = true;
        /// <summary>
        /// 是否显示用户信息
        /// </summary>
        public bool IF_ShowUserInfo
        {
            get { return if_ShowUserInfo; }
            set { if_ShowUserInfo = value; }
        }

        /// <summary>
        /// Starts as an empty list so Save1 can enumerate it even when the file had no UserGroup
        /// element.
        /// </summary>
        List<OptionUserGroupInfo> userGroup = new List<OptionUserGroupInfo>();
        /// <summary>
        /// 列表用户管理组件分组
        /// </summary>
        public List<OptionUserGroupInfo> UserGroup
        {
            get { return userGroup; }
            set { userGroup = value; }
        }

        List<OptionUserOrderInfo> userOrder = new List<OptionUserOrderInfo>();
        /// <summary>
        /// 列表用户管理组件排序
        /// </summary>
        public List<OptionUserOrderInfo> UserOrder
        {
            get { return userOrder; }
            set { userOrder = value; }
        }

        /// <summary>
        /// Kept as text; an empty LoginPage element loads as "0", matching this default.
        /// </summary>
        string loginPage = "0";
        /// <summary>
        /// 用户登录后的显示界面
        /// </summary>
        public string LoginPage
        {
            get { return loginPage; }
            set { loginPage = value; }
        }

        string projectName = "";
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        /// <summary>
        /// The XML element is named RecordLevel while the property is RecoreLevel; Load1 maps one
        /// onto the other.
        /// </summary>
        int recordLevel = 3;
        /// <summary>
        /// 系统日志记录级别设置
        /// </summary>
        public int RecoreLevel
        {
            get { return recordLevel; }
            set { recordLevel = value; }
        }
        string systemId = "";
        /// <summary>
        /// 系统登陆ID
        /// </summary>
        public string SystemId
        {
            get { return systemId; }
            set { systemId = value; }
        }
        bool systemdate = true;
        /// <summary>
        ///是否在模块的窗体上显示系统的日期和时间
        /// </summary>
        public bool Systemdate
        {
            get { return systemdate; }
            set { systemdate = value; }
        }

        /// <summary>
        /// 公司名称
        /// </summary>
        string companyName = "";
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        /// <summary>
        /// Shared instance that Load replaces and fills and that Save1 and Save2 read; it is null
        /// until Load runs or a caller assigns it.
        /// </summary>
        public static CoreClientOption StaticCoreClientOption = null;
        /// <summary>
        /// Joined to the configured file names by plain string concatenation, so no path separator
        /// is inserted between them.
        /// </summary>
        public static string Application_Path = "";



        /// <summary>
        /// Reads both files into a fresh shared StaticCoreClientOption, not into this instance. A
        /// failure is shown, fields after the failing element keep their defaults and Load2 is
        /// skipped when Load1 throws.
        /// </summary>
        public void Load()
        {
            // Because a new instance replaces any earlier one before reading, options absent from
            // the files fall back to field defaults, not to the previous settings.
            StaticCoreClientOption = new CoreClientOption();
            try
            {
                Load1();
                Load2();
            }
            catch (Exception ex)
            {
                // Only the message is shown and the exception is not rethrown, so a caller cannot
                // tell from Load whether the files were read.
                MessageBox.Show(ex.Message);
            }
        }

        private void Load1()
        {

            string path = Application_Path + CoreResConfig.SYSTEM_OPTION;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(path);
            // An XML declaration node is named "xml"; removing it from this in-memory copy makes
            // doc.FirstChild the root element whose children are the option elements.
            if (doc != null && doc.FirstChild != null && doc.FirstChild.Name == "xml")
            {
                doc.RemoveChild(doc.FirstChild);
            }
            // Element names are matched exactly and unknown ones are ignored; every case writes to
            // the shared instance, not to this one.
            foreach (XmlNode node in doc.FirstChild.ChildNodes)
            {
                switch (node.Name)
                {
                    case "AppRightMenuFlag":
                        // Pattern for the flag cases: an element with no child node takes a
                        // default, otherwise its text goes through Convert.ToBoolean, which
                        // accepts "True" or "false" in any letter case but throws on text such as
                        // "1" or "yes", ending Load1 and skipping Load2.
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.AppRightMenuFlag = true;
                        else StaticCoreClientOption.AppRightMenuFlag = Convert.ToBoolean(node.FirstChild.Value);
                        break;
                    case "AppRightMenuNum":
                        // An empty element gives 10 here; non-numeric or out-of-range text makes
                        // Convert.ToInt32 throw and ends the load.
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.AppRightMenuNum = 10;
                        else StaticCoreClientOption.AppRightMenuNum = Convert.ToInt32(node.FirstChild.Value); 
                        break;
                    case "IF_Online":
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.IF_Online = true;
                        else StaticCoreClientOption.IF_Online = Convert.ToBoolean(node.FirstChild.Value);
                        break;
                    case "IF_SavePasswd":
                        // The stored text is not read: whenever the element is present the flag
                        // becomes false, and Save1 writes that false back unless a caller changes
                        // it in between.
                        StaticCoreClientOption.IF_SavePasswd = false;

                        break;
                    case "IF_OrgTree":
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.IF_OrgTree = true;
                        else StaticCoreClientOption.IF_OrgTree = Convert.ToBoolean(node.FirstChild.Value);
                        break;
                    case "IF_Schedule":
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.IF_Schedule = true;
                        else StaticCoreClientOption.IF_Schedule = Convert.ToBoolean(node.FirstChild.Value);
                        break;
                    case "IF_Title":
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.IF_Title = true;
                        else StaticCoreClientOption.IF_Title = Convert.ToBoolean(node.FirstChild.Value);
                        break;
                    case "ScheHisDay":
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.ScheHisDay = 7;
                        else StaticCoreClientOption.ScheHisDay = Convert.ToInt32(node.FirstChild.Value);
                        break;
                    case "IF_ShowUserInfo":
                        if (node.ChildNodes.Count == 0) StaticCoreClientOption.IF_ShowUserInfo = true;
                        else StaticCoreClientOption.IF_ShowUserInfo = Convert.ToBoolean(node.FirstChild.Value);
                        break;
                    case "UserGroup":
                        // The list is replaced, not merged, so after loading it holds exactly the
                        // file's entries.
                        StaticCoreClientOption.UserGroup = new List<OptionUserGroupInfo>();
                        OptionUserGroupInfo group;

                        foreach (XmlNode groupNode in node.ChildNodes)
                        {
                            // Each child must carry both UserID and UserGroup attributes; a
                            // missing one makes the indexer return null and .Value throw. The
                            // child's element name is not checked and duplicate UserIDs are all
                            // added.
                            group = new OptionUserGroupInfo(groupNode.Attributes["UserID"].Value, groupNode.Attributes["UserGroup"].Value);

                            StaticCoreClientOption.UserGroup.Add(group);
                        }
                        break;
                    case "UserOrder":
                        StaticCoreClientOption.UserOrder = new List<OptionUserOrderInfo>();
                        OptionUserOrderInfo order;

                        foreach (XmlNode groupNode in node.ChildNodes)
                        {
                            // Same rule as for groups, with the UserOrder attribute in place of
                            // UserGroup.
                            order = new OptionUserOrderInfo(groupNode.Attributes["UserID"].Value, groupNode.Attributes["UserOrder"].Value);

                            StaticCoreClientOption.UserOrder.Add(order);
                        }
                        break;
                    case "LoginPage":
                        if (node.ChildNodes.Count == 0)
                            StaticCoreClientOption.LoginPage = "0";
                        else
                            StaticCoreClientOption.LoginPage = node.FirstChild.Value;
                        break;

                    case "ProjectName":
                        if (node.ChildNodes.Count == 0)
                            StaticCoreClientOption.ProjectName = "";
                        else
                            StaticCoreClientOption.ProjectName = node.FirstChild.Value;
                        break;
                    case "RecordLevel":
                        if (node.ChildNodes.Count == 0)
                        {
                            StaticCoreClientOption.RecoreLevel = 3;
                        }
                        else
                        {
                            // Unlike the other numeric cases, text that is not a number, or
                            // overflows an int, falls back to 3 instead of ending the load.
                            try
                            {
                                int level = int.Parse(node.FirstChild.Value);
                                StaticCoreClientOption.RecoreLevel = level;
                            }
                            catch
                            {
                                StaticCoreClientOption.RecoreLevel = 3;
                            }

                        }
                        break;
                    case "SystemId":
                        // SystemId, Systemdate and CompanyInfo assign the private fields of the
                        // shared instance directly, which has the same effect as their setters
                        // since those do nothing else.
                        if (node.ChildNodes.Count == 0)
                            StaticCoreClientOption.systemId = "";
                        else
                            StaticCoreClientOption.systemId = node.FirstChild.Value;
                        break;
                    case "Systemdate":
                        if (node.ChildNodes.Count == 0)
                        {
                            StaticCoreClientOption.systemdate = true;
                        }
                        else
                        {
                            StaticCoreClientOption.systemdate = Convert.ToBoolean(node.FirstChild.Value);
                        }
                        break;
                    case "CompanyInfo":
                        if (node.ChildNodes.Count == 0)
                        {
                            // An empty CompanyInfo element gives this fixed name, not the field
                            // default "", and the element name differs from the CompanyName
                            // property.
                            StaticCoreClientOption.companyName = "示例公司";
                        }
                        else
                        {
                            StaticCoreClientOption.companyName = node.FirstChild.Value;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        private void Load2()
        {
            string path = Application_Path + CoreResConfig.SYSTEM_COMMCONFIG;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            // The url elements are sought among the children of the first child of the document's
            // first node; the declaration is not removed here as in Load1, so doc.FirstChild must
            // already be that outer element.
            string url, hostAndPath;
            //开始解析系统服务地址
            foreach (XmlNode node in doc.FirstChild.FirstChild.ChildNodes)
            {

                switch (node.Name)
                {
                    case "url":
                        // Each url element overwrites the three fields, so with several of them
                        // the last one wins.
                        url = node.FirstChild.Value;

                        hostAndPath = url.Substring(7);

                        // Worked example: if the text after the prefix is "host:8080/Srv/Api",
                        // this gives "host:8080", so the IP becomes "host", the port "8080" and
                        // the server "Srv".
                        url = hostAndPath.Split('/')[0];

                        StaticCoreClientOption.commIP = url.Split(':')[0];

                        // A host with no colon has no second split part and [1] throws
                        // IndexOutOfRangeException; a value with no slash after the port throws
                        // the same way on the next line.
                        StaticCoreClientOption.commPort = url.Split(':')[1];

                        // Only the first path segment is kept as the server name.
                        StaticCoreClientOption.commServer = hostAndPath.Split('/')[1];


                        break;

                    default:
                        break;
                }
            }
        }

        public void Save()
        {
            try
            {
                // Save2 runs only if Save1 succeeded; a failure is shown and swallowed as in Load.
                Save1();
                Save2();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Only updates elements that already exist in the file. Missing elements are not created,
        /// and an empty flag or number element has no FirstChild to write to, so it throws.
        /// RecordLevel and CompanyInfo are never written.
        /// </summary>
        private void Save1()
        {
            // Both save steps read only the shared instance, so changes made on any other
            // CoreClientOption object, including this one when it is not the shared one, are not
            // written.
            if (StaticCoreClientOption == null) return;

            string path = Application_Path + CoreFS.CA06.CoreResConfig.SYSTEM_OPTION;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            bool ifExist;

            // DocumentElement passes over the declaration without removing it, so the declaration
            // survives doc.Save.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {

                switch (node.Name)
                {
                    case "AppRightMenuFlag":
                        // bool.ToString gives "True" or "False", which Convert.ToBoolean in Load1
                        // reads back.
                        node.FirstChild.Value = StaticCoreClientOption.AppRightMenuFlag.ToString();
                        break;
                    case "AppRightMenuNum":
                        node.FirstChild.Value = StaticCoreClientOption.AppRightMenuNum.ToString(); 
                        break;
                    case "IF_Online":
                        node.FirstChild.Value = StaticCoreClientOption.IF_Online.ToString();
                        break;
                    case "IF_SavePasswd":
                        node.FirstChild.Value = StaticCoreClientOption.IF_SavePasswd.ToString();
                        break;
                    case "IF_OrgTree":
                        node.FirstChild.Value = StaticCoreClientOption.IF_OrgTree.ToString();
                        break;
                    case "IF_Schedule":
                        node.FirstChild.Value = StaticCoreClientOption.IF_Schedule.ToString();
                        break;
                    case "IF_Title":
                        node.FirstChild.Value = StaticCoreClientOption.IF_Title.ToString();
                        break;
                    case "ScheHisDay":
                        node.FirstChild.Value = StaticCoreClientOption.ScheHisDay.ToString();
                        break;
                    case "IF_ShowUserInfo":
                        node.FirstChild.Value = StaticCoreClientOption.IF_ShowUserInfo.ToString();
                        break;
                    case "UserGroup":
                        // Merge by UserID: a matching child gets its UserGroup attribute updated
                        // and an unmatched entry is appended, while file children absent from the
                        // list stay. Example: file holds A and B, list holds B and C, so B is
                        // updated, C appended and A kept.
                        foreach (OptionUserGroupInfo group in StaticCoreClientOption.UserGroup)
                        {
                            ifExist = false;
                            foreach (XmlNode groupNode in node.ChildNodes)
                            {
                                // A child without a UserID attribute throws here, as in Load1;
                                // when the file repeats a UserID, only the first match is updated.
                                if (groupNode.Attributes["UserID"].Value == group.UserID)
                                {
                                    groupNode.Attributes["UserGroup"].Value = group.UserGroup;
                                    ifExist = true; break;
                                }
                            }
                            if (!ifExist)
                            {
                                // Setting InnerXml re-parses the element's whole content, so
                                // existing children are replaced by fresh copies; escaping keeps
                                // quotes, ampersands and angle brackets in the values from
                                // breaking the markup.
                                node.InnerXml += string.Format(@"<Group UserID=""{0}"" UserGroup=""{1}"" />", System.Security.SecurityElement.Escape(group.UserID), System.Security.SecurityElement.Escape(group.UserGroup));
                            }
                        }

                        break;
                    case "UserOrder":
                        // Same merge as for groups, keyed on UserID and updating the UserOrder
                        // attribute.
                        foreach (OptionUserOrderInfo order in StaticCoreClientOption.UserOrder)
                        {
                            ifExist = false;
                            foreach (XmlNode groupNode in node.ChildNodes)
                            {
                                if (groupNode.Attributes["UserID"].Value == order.UserID)
                                {
                                    groupNode.Attributes["UserOrder"].Value = order.UserOrder;
                                    ifExist = true; break;
                                }
                            }
                            if (!ifExist)
                            {
                                // Order entries are also written as Group elements; Load1 ignores
                                // child names, so they read back.
                                node.InnerXml += string.Format(@"<Group UserID=""{0}"" UserOrder=""{1}"" />", System.Security.SecurityElement.Escape(order.UserID), System.Security.SecurityElement.Escape(order.UserOrder));
                            }
                        }

                        break;
                    case "LoginPage":
                        // InnerText replaces any content and, unlike the FirstChild.Value cases,
                        // also works on an empty element; it escapes markup characters itself.
                        node.InnerText = StaticCoreClientOption.LoginPage;
                        break;
                    case "ProjectName":
                        node.InnerText = StaticCoreClientOption.projectName;
                        break;
                    case "SystemId":
                        node.InnerText = StaticCoreClientOption.SystemId;
                        break;
                    case "Systemdate":
                        node.FirstChild.Value = StaticCoreClientOption.Systemdate.ToString();
                        break;
                    default:
                        break;
                }
            }


            // The edited document overwrites the same file, keeping the declaration and any
            // unknown elements as loaded.
            doc.Save(path);
        }
        private void Save2()
        {
            if (StaticCoreClientOption == null) return;

            string path = Application_Path + CoreFS.CA06.CoreResConfig.SYSTEM_COMMCONFIG;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            string url;
            // Looks for url elements at the same depth as Load2 does.
            foreach (XmlNode node in doc.FirstChild.FirstChild.ChildNodes)
            {

                switch (node.Name)
                {
                    case "url":
                        // Every occurrence of the token "IP" in the COMM_STRING template becomes
                        // "ip:port" and every "ServerName" becomes the server name; with IP
                        // "host", port "8080" and server "Srv" those tokens become "host:8080" and
                        // "Srv".
                        url = CoreFS.CA06.CoreResConfig.COMM_STRING.Replace(
                            "IP", StaticCoreClientOption.CommIP + ":" + StaticCoreClientOption.CommPort);

                        url = url.Replace("ServerName", StaticCoreClientOption.commServer);

                        // Each url element receives the same rebuilt value; an empty url element
                        // has no FirstChild, so this throws.
                        node.FirstChild.Value = url;

                        break;

                    default:
                        break;
                }
            }

            //保存处理

            doc.Save(path);
        }
    }
}
