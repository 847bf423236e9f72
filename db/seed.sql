-- Seed rows: the ROOT department, the administrator (login admin / admin, PASSWD holding
-- Passwd.Hash("admin", "admin"), role 001 whose
-- MEMO names the authorization file CA\admin.xml) and the menu of the administration forms.
SET sql_mode = ORACLE;
USE cxuser;

INSERT INTO uam_department (DEPARTMENTID, DEPARTMENTNAME, DESCRIPTION, DEPARTMENTPID) VALUES ('ROOT', '公司', '全公司', NULL);
INSERT INTO uam_role (ROLEID, ROLENAME, MEMO, DEPARTMENTID) VALUES ('001', '系统管理员', 'admin.xml', 'ROOT');
INSERT INTO uam_user (USERID, DEPARTMENTID, NAME, SEX, AGE) VALUES ('ROOT', 'ROOT', '管理员', '男', 0);
INSERT INTO uam_authorization (LOGINID, ROLEID, USERID, PASSWD, RECORDTIME, LOCKSTATUS) VALUES ('admin', '001', 'ROOT', 'C98FCF12BBBAE83EB01D8E2FFCAD5F3F309D549A99D2EB70', SYSDATE, '0');

INSERT INTO uam_function (FUNCTIONID, FUNCTIONNAME, CLASSNAME, ASSEMBLYNAME) VALUES
  ('FrmDepartment', '部门管理', 'Core.Mes.ClientPurviewManager.FrmDepartment', 'Core.Mes.ClientPurviewManager.dll'),
  ('FrmUserManager', '用户管理', 'Core.Mes.ClientPurviewManager.FrmUserManager', 'Core.Mes.ClientPurviewManager.dll'),
  ('FrmRole', '角色管理', 'Core.Mes.ClientPurviewManager.FrmRole', 'Core.Mes.ClientPurviewManager.dll'),
  ('FrmAuthorization', '授权管理', 'Core.Mes.ClientPurviewManager.FrmAuthorization', 'Core.Mes.ClientPurviewManager.dll'),
  ('FrmPurviewSet', '菜单权限设置', 'Core.Mes.PurviewManager.FrmPurviewSet', 'Core.Mes.PurviewManager.dll'),
  ('frmQuestionFeedback', '问题反馈', 'Core.Mes.ClientPurviewManager.frmQuestionFeedback', 'Core.Mes.ClientPurviewManager.dll');

INSERT INTO pt_menuinfo (ID_, KEY_, CATEGORY, CAPTION, REMARK, TYPE) VALUES
  ('1', 'FrmDepartment', '系统管理', '部门管理', '', ''),
  ('2', 'FrmUserManager', '系统管理', '用户管理', '', ''),
  ('3', 'FrmRole', '系统管理', '角色管理', '', ''),
  ('4', 'FrmAuthorization', '系统管理', '授权管理', '', ''),
  ('5', 'FrmPurviewSet', '系统管理', '菜单权限设置', '', ''),
  ('6', 'frmQuestionFeedback', '系统管理', '问题反馈', '', '');

INSERT INTO pt_usermenuinfo (ID_, ROLEID, MENUID, SETINFO) VALUES
  ('1', '001', '1', '000'),
  ('2', '001', '2', '001'),
  ('3', '001', '3', '002'),
  ('4', '001', '4', '003'),
  ('5', '001', '5', '004'),
  ('6', '001', '6', '005');
