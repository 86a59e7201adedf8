-- 建筑材料租赁: database schema (SQLite), run once when the program first starts.
--
-- Type conventions understood by the OleDb stand-in (it maps them the way Jet's provider does):
--   INTEGER PRIMARY KEY AUTOINCREMENT  AutoNumber
--   INT        Long Integer  -> Int32
--   DOUBLE     Double        -> Double
--   CURRENCY   Currency      -> Decimal
--   DATETIME   Date/Time     -> DateTime, stored as text 'yyyy-MM-dd' or 'yyyy-MM-dd HH:mm:ss'
--   BOOLEAN    Yes/No        -> Boolean, stored 1/0, never NULL
--   TEXT COLLATE NOCASE      Text/Memo, compared without regard to case as in Jet
-- Number fields default to 0, as Access number fields do. The code relies on it in several
-- places (e.g. 库存总表.数量/件数, 合同租赁账单.预付押金/已付运费, 规格表.小数点位数).


-- =====================================================================
-- Materials: category -> material type -> spec
-- =====================================================================

-- Old hierarchy, used only by AddNewCategory/DeleteCategory and procMaterialView.
CREATE TABLE 分类表 (
    分类编码     INTEGER PRIMARY KEY AUTOINCREMENT,
    分类名称     TEXT COLLATE NOCASE,
    图标         INT DEFAULT 0
);

-- Material types. 序号 is the key of the current code. 物品编码/分类编码/图标 are legacy
-- columns still used by UpdateGroup and procMaterialView.
CREATE TABLE 物品表 (
    序号         INTEGER PRIMARY KEY AUTOINCREMENT,
    物品名称     TEXT COLLATE NOCASE,
    租金单位     TEXT COLLATE NOCASE,
    使用标志     BOOLEAN NOT NULL DEFAULT 0,
    按月计算     BOOLEAN NOT NULL DEFAULT 0,
    图标         INT DEFAULT 0,
    物品编码     INT,
    分类编码     INT
);

-- Specs, joined to 物品表 on 物品名称. 规格编码/图标/物品编码/单价单位 are legacy columns
-- (AddNewSpec, UpdateSpec, DeleteSpec(string), procMaterialView).
CREATE TABLE 规格表 (
    自动编码     INTEGER PRIMARY KEY AUTOINCREMENT,
    物品名称     TEXT COLLATE NOCASE,
    规格名称     TEXT COLLATE NOCASE,
    助记编码     TEXT COLLATE NOCASE,
    件数单位     TEXT COLLATE NOCASE,
    数量单位     TEXT COLLATE NOCASE,
    系数         DOUBLE DEFAULT 0,
    小数点位数   INT DEFAULT 0,
    规格编码     INT,
    图标         INT DEFAULT 0,
    物品编码     INT,
    单价单位     TEXT COLLATE NOCASE
);

-- AddNewSpec reads 规格编码 back as the new spec's key, so a spec inserted without one gets its 自动编码.
CREATE TRIGGER 规格表_规格编码 AFTER INSERT ON 规格表 WHEN NEW.规格编码 IS NULL
BEGIN UPDATE 规格表 SET 规格编码 = NEW.自动编码 WHERE 自动编码 = NEW.自动编码; END;


-- =====================================================================
-- Contracts and bills
-- =====================================================================

-- Columns named like 合同租赁账单's (材料类别, 租还方式, 账单编号, 租赁日期, ...) must not be
-- added here: the statistics queries join the two tables with unqualified names.
CREATE TABLE 合同 (
    序号         INTEGER PRIMARY KEY AUTOINCREMENT,
    合同编号     INT,                          -- yyyyNNNN, e.g. 20240001
    租赁类型     TEXT COLLATE NOCASE,          -- '租出' or '租入'
    客户名称     TEXT COLLATE NOCASE,
    项目地址     TEXT COLLATE NOCASE,
    联系人       TEXT COLLATE NOCASE,
    联系电话     TEXT COLLATE NOCASE,
    签订日期     DATETIME,
    计算方式     TEXT COLLATE NOCASE,
    多还处理     TEXT COLLATE NOCASE,
    租金方式     TEXT COLLATE NOCASE,
    月付租金率   INT DEFAULT 0,                -- percent
    终止日期     DATETIME,
    约定报停日期 BOOLEAN NOT NULL DEFAULT 0,
    合同终止标志 BOOLEAN NOT NULL DEFAULT 0
);

-- Every bill line: rent lines (租还方式='租出') and return lines (租还方式='归还'), both with
-- 账单类型 10, payments 21 预付押金, 22 已付租金, 23 已付运费, fees 31 附加费, 32 赔偿费.
-- Must not have columns named 客户名称, 项目地址 or 租赁类型 (see 合同).
CREATE TABLE 合同租赁账单 (
    序号           INTEGER PRIMARY KEY AUTOINCREMENT,
    合同编号       INT,
    账单编号       TEXT COLLATE NOCASE,        -- '0001'..'9999', text so that max() works as in Jet
    租赁日期       DATETIME,                   -- rent or return date
    助记编码       TEXT COLLATE NOCASE,        -- written by the insert procs (@alias), never read back
    材料类别       TEXT COLLATE NOCASE,        -- = 物品表.物品名称
    材料规格       TEXT COLLATE NOCASE,        -- = 规格表.规格名称
    租借件数       INT DEFAULT 0,              -- bound as (long) pieces
    件数单位       TEXT COLLATE NOCASE,
    租借数量       DOUBLE DEFAULT 0,
    数量单位       TEXT COLLATE NOCASE,
    租金单价       DOUBLE DEFAULT 0,
    租金单位       TEXT COLLATE NOCASE,        -- unit text
    租金单价小数位数 INT DEFAULT 0,
    系数小数位数   INT DEFAULT 0,
    预付押金       DOUBLE DEFAULT 0,
    已付租金       DOUBLE DEFAULT 0,
    已付运费       DOUBLE DEFAULT 0,
    附加费项目     TEXT COLLATE NOCASE,
    附加费金额     DOUBLE DEFAULT 0,
    备注           TEXT COLLATE NOCASE,        -- '导入数据' marks imported lines
    账单类型       INT DEFAULT 0,
    租还方式       TEXT COLLATE NOCASE,        -- set by proc租赁账单新增 / proc归还账单新增
    赔偿标志       BOOLEAN NOT NULL DEFAULT 0
);

-- Return lines under their return-side names (read by get合同期间内归还材料单).
CREATE VIEW 合同归还账单 AS
    SELECT 序号, 合同编号, 账单编号, 租赁日期 AS 归还日期, 助记编码, 材料类别, 材料规格,
           租借件数 AS 归还件数, 件数单位, 租借数量 AS 归还数量, 数量单位, 租金单价, 租金单位,
           系数小数位数, 附加费项目, 附加费金额, 备注, 账单类型, 赔偿标志
      FROM 合同租赁账单
     WHERE 租还方式 = '归还';

-- Agreed rent per contract and material type. The columns keep their original odd names:
-- 租金单位 holds the price (text, read with Convert.ToDouble), 单价单位 the unit text.
CREATE TABLE 合同租赁材料单价约定表 (
    序号         INTEGER PRIMARY KEY AUTOINCREMENT,
    合同编号     INT,
    物品名称     TEXT COLLATE NOCASE,          -- material type (材料类别)
    租金单位     TEXT COLLATE NOCASE,          -- the price, from @feeunit
    单价单位     TEXT COLLATE NOCASE,          -- the unit, from @priceunit
    起始日期     DATETIME,
    终止日期     DATETIME,
    租金单价小数位数 INT DEFAULT 0             -- from @pricefractbits
);

-- Agreed extra-fee (附加费) and damage (赔偿费) prices per contract.
CREATE TABLE 合同附加费赔偿费约定表 (
    序号         INTEGER PRIMARY KEY AUTOINCREMENT,
    合同编号     INT,
    费用类型     TEXT COLLATE NOCASE,          -- '附加费' or '赔偿费'
    材料类别     TEXT COLLATE NOCASE,
    项目名称     TEXT COLLATE NOCASE,
    费用单价     TEXT COLLATE NOCASE,          -- price as entered (bound as Char, shown as text)
    费用单位     TEXT COLLATE NOCASE
);

-- Suspension periods per contract.
CREATE TABLE 合同报停日期 (
    序号         INTEGER PRIMARY KEY AUTOINCREMENT,
    合同编号     INT,
    起始日期     DATETIME,
    结束日期     DATETIME
);

-- Only ever deleted from (DeleteContract).
CREATE TABLE 日租金计算表 (
    合同编号     INT
);


-- =====================================================================
-- Fee-item templates per material type
-- =====================================================================

CREATE TABLE 附加费模板 (
    项目编号     INTEGER PRIMARY KEY AUTOINCREMENT,
    物品名称     TEXT COLLATE NOCASE,
    项目名称     TEXT COLLATE NOCASE,
    数量单位     TEXT COLLATE NOCASE,
    费用单位     TEXT COLLATE NOCASE
);

CREATE TABLE 赔偿费模板 (
    项目编号     INTEGER PRIMARY KEY AUTOINCREMENT,
    物品名称     TEXT COLLATE NOCASE,
    项目名称     TEXT COLLATE NOCASE,
    数量单位     TEXT COLLATE NOCASE,
    费用单位     TEXT COLLATE NOCASE
);


-- =====================================================================
-- Users and permissions
-- =====================================================================

CREATE TABLE 用户表 (
    id           INTEGER PRIMARY KEY AUTOINCREMENT,
    用户名       TEXT NOT NULL UNIQUE COLLATE NOCASE,
    密码         TEXT COLLATE NOCASE,
    权限         INT NOT NULL DEFAULT 1,       -- 0 管理员, 增加新用户 writes 1
    登录时间     DATETIME
);

-- 用户名 must be the first column: the code reads b.* and takes every column after it as a
-- permission flag (column name = label, value via GetBoolean), so each flag is a non-null
-- Yes/No. 增加新用户 inserts only 用户名, so a new user starts with every flag off.
CREATE TABLE 权限表 (
    用户名       TEXT PRIMARY KEY COLLATE NOCASE,
    合同管理     BOOLEAN NOT NULL DEFAULT 0,
    租赁账单     BOOLEAN NOT NULL DEFAULT 0,
    归还账单     BOOLEAN NOT NULL DEFAULT 0,
    库存管理     BOOLEAN NOT NULL DEFAULT 0,
    材料规格     BOOLEAN NOT NULL DEFAULT 0,
    附赔费模板   BOOLEAN NOT NULL DEFAULT 0,
    租金结算     BOOLEAN NOT NULL DEFAULT 0,
    统计报表     BOOLEAN NOT NULL DEFAULT 0,
    用户管理     BOOLEAN NOT NULL DEFAULT 0,
    数据备份     BOOLEAN NOT NULL DEFAULT 0
);


-- =====================================================================
-- Stock
-- =====================================================================

-- Stock movements.
CREATE TABLE 库存表 (
    自动编号     INTEGER PRIMARY KEY AUTOINCREMENT,
    物品名称     TEXT COLLATE NOCASE,
    规格名称     TEXT COLLATE NOCASE,
    单价         DOUBLE DEFAULT 0,
    日期         DATETIME,
    件数         DOUBLE DEFAULT 0,
    数量         DOUBLE DEFAULT 0,
    备注         TEXT COLLATE NOCASE,
    登记类型     TEXT COLLATE NOCASE,          -- '购入', '调入', '调出', '报损'
    数量单位     TEXT COLLATE NOCASE,
    件数单位     TEXT COLLATE NOCASE,
    客户名称     TEXT COLLATE NOCASE
);

-- Stock totals. Rows are inserted with the names only and then updated with
-- "数量 = 数量 + ?", so the numbers must start at 0.
CREATE TABLE 库存总表 (
    物品名称     TEXT COLLATE NOCASE,
    规格名称     TEXT COLLATE NOCASE,
    数量         DOUBLE NOT NULL DEFAULT 0,
    件数         DOUBLE NOT NULL DEFAULT 0
);

-- Stock summary, rebuilt by 创建统计表项目 / 写入库存统计表.
CREATE TABLE 库存明细表 (
    物品名称     TEXT COLLATE NOCASE,
    规格名称     TEXT COLLATE NOCASE,
    购入件数     DOUBLE DEFAULT 0,
    购入数量     DOUBLE DEFAULT 0,
    报损件数     DOUBLE DEFAULT 0,
    报损数量     DOUBLE DEFAULT 0,
    调拨入件数   DOUBLE DEFAULT 0,
    调拨入数量   DOUBLE DEFAULT 0,
    调拨出件数   DOUBLE DEFAULT 0,
    调拨出数量   DOUBLE DEFAULT 0,
    租入件数     DOUBLE DEFAULT 0,
    租入数量     DOUBLE DEFAULT 0,
    租入归还件数 DOUBLE DEFAULT 0,
    租入归还数量 DOUBLE DEFAULT 0,
    租出件数     DOUBLE DEFAULT 0,
    租出数量     DOUBLE DEFAULT 0,
    租出归还件数 DOUBLE DEFAULT 0,
    租出归还数量 DOUBLE DEFAULT 0,
    赔偿件数     DOUBLE DEFAULT 0,
    赔偿数量     DOUBLE DEFAULT 0,
    现库存件数   DOUBLE DEFAULT 0,
    现库存数量   DOUBLE DEFAULT 0
);


-- =====================================================================
-- Report work tables (emptied and refilled before each report)
-- =====================================================================

-- Rent settlement, one row per material (报表_汇总统计数据_通用写入).
CREATE TABLE 报表_材料租赁汇总结算单I (
    合同编号     INT,
    客户名称     TEXT COLLATE NOCASE,
    租赁类型     TEXT COLLATE NOCASE,
    项目地址     TEXT COLLATE NOCASE,
    联系人       TEXT COLLATE NOCASE,
    联系电话     TEXT COLLATE NOCASE,
    材料类别     TEXT COLLATE NOCASE,
    起始日期     DATETIME,
    截止日期     DATETIME,
    租赁天数     INT DEFAULT 0,
    报停天数     INT DEFAULT 0,
    租借数量     DOUBLE DEFAULT 0,
    归还数量     DOUBLE DEFAULT 0,
    在用数量     DOUBLE DEFAULT 0,
    数量单位     TEXT COLLATE NOCASE,
    租金单价     DOUBLE DEFAULT 0,
    单价单位     TEXT COLLATE NOCASE,
    产生租金     DOUBLE DEFAULT 0,
    前期结余     DOUBLE DEFAULT 0,
    系数小数位数 INT DEFAULT 0,
    累计法倒扣法 INT DEFAULT 0                 -- spelled 累计 here, 累积 in the next table
);

-- Rent settlement, one row per calculation step (报表_明细数据单_单笔计算数据).
CREATE TABLE 报表_材料租赁简明结算单I (
    合同编号     INT,
    客户名称     TEXT COLLATE NOCASE,
    租赁类型     TEXT COLLATE NOCASE,
    材料类别     TEXT COLLATE NOCASE,
    项目地址     TEXT COLLATE NOCASE,
    联系人       TEXT COLLATE NOCASE,
    联系电话     TEXT COLLATE NOCASE,
    租还日期     DATETIME,
    起始日期     DATETIME,
    截止日期     DATETIME,
    租赁天数     INT DEFAULT 0,
    报停天数     INT DEFAULT 0,
    租借数量     DOUBLE DEFAULT 0,
    归还数量     DOUBLE DEFAULT 0,
    在用数量     DOUBLE DEFAULT 0,
    数量单位     TEXT COLLATE NOCASE,
    前期结余     DOUBLE DEFAULT 0,
    租金单价     DOUBLE DEFAULT 0,
    单价单位     TEXT COLLATE NOCASE,
    产生租金     DOUBLE DEFAULT 0,
    累积法倒扣法 TEXT COLLATE NOCASE,          -- "1" or "2", bound as text
    处理标记     TEXT COLLATE NOCASE           -- 'Y' or 'N'
);

-- Payments in the period (报表_汇总统计数据_3项已付款).
CREATE TABLE 报表_材料租赁简明计算单II (
    日期         DATETIME,
    已付款项     TEXT COLLATE NOCASE,          -- '预付押金', '已付租金', '已付运费'
    已付金额     DOUBLE DEFAULT 0
);

-- Extra fees and damages in the period (报表_汇总统计数据_附赔费运算).
CREATE TABLE 报表_材料租赁简明结算单III (
    付陪费日期   DATETIME,                     -- sic: 陪
    材料类别     TEXT COLLATE NOCASE,
    附赔费项     TEXT COLLATE NOCASE,          -- '附加费' or '赔偿费'
    项目名称     TEXT COLLATE NOCASE,
    附赔费金额   DOUBLE DEFAULT 0,
    项目数量     DOUBLE DEFAULT 0,
    费用单价     DOUBLE DEFAULT 0,
    项目单位     TEXT COLLATE NOCASE,
    费用单位     TEXT COLLATE NOCASE
);

-- One totals row (报表_汇总统计数据_费用总汇总).
CREATE TABLE 报表_材料租赁简明计算单IV (
    产生租金合计 DOUBLE DEFAULT 0,
    附加费合计   DOUBLE DEFAULT 0,
    赔偿费合计   DOUBLE DEFAULT 0,
    产生费用合计 DOUBLE DEFAULT 0,
    预付押金合计 DOUBLE DEFAULT 0,
    已付租金合计 DOUBLE DEFAULT 0,
    已付运费合计 DOUBLE DEFAULT 0,
    实欠费用     DOUBLE DEFAULT 0,
    实欠费用大写 TEXT COLLATE NOCASE
);

-- Monthly rent due (报表_汇总统计数据_应付租金运算, 报表_月汇总统计数据_写入表七_1).
CREATE TABLE 报表_材料租赁月汇总_表七_1 (
    合同编号       INT,
    月付租金率     INT DEFAULT 0,
    本期应付租金U  DOUBLE DEFAULT 0
);

-- Two contracts side by side, one row per material (保存当前材料租金计算结果).
CREATE TABLE 报表_同行拆借比较_表十四 (
    材料类别     TEXT COLLATE NOCASE,
    数量单位     TEXT COLLATE NOCASE,
    租赁数量1    DOUBLE DEFAULT 0,
    归还数量1    DOUBLE DEFAULT 0,
    在用数量1    DOUBLE DEFAULT 0,
    产生租金1    CURRENCY DEFAULT 0,
    租赁数量2    DOUBLE DEFAULT 0,
    归还数量2    DOUBLE DEFAULT 0,
    在用数量2    DOUBLE DEFAULT 0,
    产生租金2    CURRENCY DEFAULT 0
);

-- Per-contract totals (保存合同统计数据).
CREATE TABLE 报表_材料租赁汇总统计表十 (
    合同编号     INT,
    客户名称     TEXT COLLATE NOCASE,
    租赁类型     TEXT COLLATE NOCASE,
    项目地址     TEXT COLLATE NOCASE,
    联系人       TEXT COLLATE NOCASE,
    联系电话     TEXT COLLATE NOCASE,
    结算起点日期 DATETIME,
    结算终点日期 DATETIME,
    产生租金     CURRENCY DEFAULT 0,
    附加费       CURRENCY DEFAULT 0,
    赔偿费       CURRENCY DEFAULT 0,
    产生费用合计 CURRENCY DEFAULT 0,
    预付押金     CURRENCY DEFAULT 0,
    已付租金     CURRENCY DEFAULT 0,
    已付运费     CURRENCY DEFAULT 0,
    实欠费用     CURRENCY DEFAULT 0
);

-- Rent/return detail of one contract (材料统计_* without a section table, 合并并写入表15/27 ...).
-- 租还日期 is always written as text 'yyyy-MM-dd'.
CREATE TABLE 报表_材料租还日期明细表_表十五 (
    合同编号     INT,
    客户名称     TEXT COLLATE NOCASE,
    项目地址     TEXT COLLATE NOCASE,
    租赁类型     TEXT COLLATE NOCASE,
    单据号       TEXT COLLATE NOCASE,
    租还日期     TEXT COLLATE NOCASE,
    材料类别     TEXT COLLATE NOCASE,
    材料规格     TEXT COLLATE NOCASE,
    租借件数     DOUBLE DEFAULT 0,
    租借数量     DOUBLE DEFAULT 0,
    归还件数     DOUBLE DEFAULT 0,
    归还数量     DOUBLE DEFAULT 0,
    仍欠件数     DOUBLE DEFAULT 0,
    仍欠数量     DOUBLE DEFAULT 0,
    备注         TEXT COLLATE NOCASE
);


-- ---------------------------------------------------------------------
-- Statistics over all contracts: each 材料统计_* method below writes three sections,
-- 合并所有合同 (all contracts), 合并租出合同 and 合并租入合同, each into its own table.
-- An empty section gets one placeholder row (客户名称 = '').
--
--   报表_合同统计表_*  per contract, date, bill and spec (产生租还统计数据, all three sections):
--                      材料统计_全部类别_全部日期_表20, 材料统计_全部类别_按时间段_表26,
--                      材料统计_特定规格_全部日期_表31, 材料统计_特定规格_按时间段_表31_2
--   报表_类别统计表_*  per material type (表18, 表24): the 所有合同 section per contract and
--                      type (产生租还统计数据), the 租出/租入 sections per type (产生租还统计数据18):
--                      材料统计_全部类别_全部日期_表18, 材料统计_全部类别_按时间段_表24
--   报表_规格统计表_*  per contract and spec (表30, 表30_2): the 所有合同 section through
--                      产生租还统计数据, the 租出/租入 sections through 产生租还统计数据30:
--                      材料统计_特定规格_全部日期_表30, 材料统计_特定规格_特定时间段_表30_2
-- In the 所有合同 sections of 类别/规格, 单据号 is 'BBB', 租还日期 '2000-01-01' (and 材料规格
-- 'XXX' for 类别): placeholders from the query.
-- ---------------------------------------------------------------------

-- Columns written by 合并并写入表20的分类表 (via 产生租还统计数据).
CREATE TABLE 报表_合同统计表_合并所有合同 (
    合同编号 INT, 客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    单据号 TEXT COLLATE NOCASE, 租还日期 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0, 备注 TEXT COLLATE NOCASE
);
CREATE TABLE 报表_合同统计表_合并租出合同 (
    合同编号 INT, 客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    单据号 TEXT COLLATE NOCASE, 租还日期 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0, 备注 TEXT COLLATE NOCASE
);
CREATE TABLE 报表_合同统计表_合并租入合同 (
    合同编号 INT, 客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    单据号 TEXT COLLATE NOCASE, 租还日期 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0, 备注 TEXT COLLATE NOCASE
);

-- 所有合同: columns of 合并并写入表20的分类表. 租出/租入: columns of 合并并写入表18的分类表.
CREATE TABLE 报表_类别统计表_合并所有合同 (
    合同编号 INT, 客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    单据号 TEXT COLLATE NOCASE, 租还日期 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0, 备注 TEXT COLLATE NOCASE
);
CREATE TABLE 报表_类别统计表_合并租出合同 (
    客户名称 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0
);
CREATE TABLE 报表_类别统计表_合并租入合同 (
    客户名称 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0
);

-- 所有合同: columns of 合并并写入表20的分类表. 租出/租入: columns of 合并并写入表30的分类表
-- (which does not write 合同编号).
CREATE TABLE 报表_规格统计表_合并所有合同 (
    合同编号 INT, 客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    单据号 TEXT COLLATE NOCASE, 租还日期 TEXT COLLATE NOCASE, 材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0, 备注 TEXT COLLATE NOCASE
);
CREATE TABLE 报表_规格统计表_合并租出合同 (
    客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0
);
CREATE TABLE 报表_规格统计表_合并租入合同 (
    客户名称 TEXT COLLATE NOCASE, 项目地址 TEXT COLLATE NOCASE, 租赁类型 TEXT COLLATE NOCASE,
    材料类别 TEXT COLLATE NOCASE, 材料规格 TEXT COLLATE NOCASE,
    租借件数 DOUBLE DEFAULT 0, 租借数量 DOUBLE DEFAULT 0, 归还件数 DOUBLE DEFAULT 0, 归还数量 DOUBLE DEFAULT 0,
    仍欠件数 DOUBLE DEFAULT 0, 仍欠数量 DOUBLE DEFAULT 0
);


-- =====================================================================
-- Saved queries (Access "stored procedures"), run by the OleDb stand-in for
-- CommandType.StoredProcedure. Parameters are bound by position: each @marker appears once,
-- in the order in which the calling code adds its parameters.
-- =====================================================================

CREATE TABLE 已存查询 (
    名称   TEXT PRIMARY KEY COLLATE NOCASE,
    语句   TEXT NOT NULL
);

INSERT INTO 已存查询 (名称, 语句) VALUES

-- Users and login
('procLoginValidate',
 'SELECT 权限 FROM 用户表 WHERE 用户名 = @user AND 密码 = @pwd'),
('procGetUserPassword',
 'SELECT 密码 FROM 用户表 WHERE 用户名 = @user'),
('procGetAllUsers',
 'SELECT 用户名 FROM 用户表 ORDER BY id'),

-- Old material hierarchy
('procMaterialView',
 'SELECT 分类表.分类编码, 分类表.分类名称, 分类表.图标 AS 分类图标,
         物品表.物品编码, 物品表.物品名称, 物品表.图标 AS 物品图标,
         规格表.规格编码, 规格表.规格名称, 规格表.图标 AS 规格图标,
         规格表.单价单位, 规格表.件数单位, 规格表.数量单位, 规格表.系数
    FROM 分类表
    LEFT JOIN 物品表 ON 物品表.分类编码 = 分类表.分类编码
    LEFT JOIN 规格表 ON 规格表.物品编码 = 物品表.物品编码
   ORDER BY 分类表.分类编码, 物品表.物品编码, 规格表.规格编码'),

-- Contracts
('procAddNewContract',
 'INSERT INTO 合同 (合同编号, 租赁类型, 客户名称, 项目地址, 签订日期, 联系人, 联系电话,
                    计算方式, 多还处理, 租金方式, 月付租金率, 约定报停日期)
  VALUES (@sno, @type, @name, @addr, @cdate, @call, @phone,
          @calcmethod, @moreback, @rentmethod, @rate, @setstopdateflag)'),
('procUpdateContract',
 'UPDATE 合同 SET 租赁类型 = @type, 客户名称 = @name, 项目地址 = @addr, 签订日期 = @cdate,
                  联系人 = @call, 联系电话 = @phone, 计算方式 = @calcmethod, 多还处理 = @moreback,
                  租金方式 = @rentmethod, 月付租金率 = @ratex, 约定报停日期 = @setdateflag
   WHERE 合同编号 = @sno'),
('procDeleteContract',
 'DELETE FROM 合同 WHERE 合同编号 = @cno'),
('procValidContractUnique',
 'SELECT COUNT(*) FROM 合同 WHERE 租赁类型 = @type AND 客户名称 = @name AND 项目地址 = @addr'),
('proc设置合同终止标志',
 'UPDATE 合同 SET 合同终止标志 = @state, 终止日期 = @xdate WHERE 合同编号 = @sno'),
-- Developer test (Database.test): touches the contract with this number, type and date
-- without changing it, so it reports whether such a contract is stored.
('test001',
 'UPDATE 合同 SET 合同编号 = 合同编号 WHERE 合同编号 = @sno AND 租赁类型 = @type AND 签订日期 = @cdate'),

-- Contract price agreements
('proc增加合同租赁材料',
 'INSERT INTO 合同租赁材料单价约定表 (合同编号, 物品名称, 租金单位, 单价单位, 起始日期, 终止日期, 租金单价小数位数)
  VALUES (@cno, @name, @feeunit, @priceunit, @startdate, @enddate, @pricefractbits)'),
('procDeleteContractMaterials',
 'DELETE FROM 合同租赁材料单价约定表 WHERE 合同编号 = @cno'),
('proc合同租赁材料查询',
 'SELECT * FROM 合同租赁材料单价约定表 WHERE 合同编号 = @sno ORDER BY 序号'),
('proc合同_物品_出租数据',
 'SELECT 租金单位, 单价单位 FROM 合同租赁材料单价约定表
   WHERE 合同编号 = @sno AND 物品名称 = @name ORDER BY 起始日期, 序号'),

-- Contract fee agreements
('proc合同附加费赔偿费增加约定',
 'INSERT INTO 合同附加费赔偿费约定表 (合同编号, 费用类型, 材料类别, 项目名称, 费用单位, 费用单价)
  VALUES (@sno, @type, @name, @project, @unit, @price)'),
('proc合同附加费赔偿费删除约定',
 'DELETE FROM 合同附加费赔偿费约定表 WHERE 合同编号 = @sno'),
('proc合同附加费赔偿费查询',
 'SELECT 费用类型, 材料类别, 项目名称, 费用单价, 费用单位 FROM 合同附加费赔偿费约定表
   WHERE 合同编号 = @sno ORDER BY 序号'),
('proc合同_附加费_物品_项目查询_查询合同数据表',
 'SELECT 费用单价 FROM 合同附加费赔偿费约定表
   WHERE 合同编号 = @sno AND 费用类型 = ''附加费'' AND 材料类别 = @name AND 项目名称 = @project
   ORDER BY 序号'),
('proc合同_赔偿费_物品_项目查询_查询合同数据表',
 'SELECT 费用单价 FROM 合同附加费赔偿费约定表
   WHERE 合同编号 = @sno AND 费用类型 = ''赔偿费'' AND 材料类别 = @name AND 项目名称 = @project
   ORDER BY 序号'),
('proc合同_类型_物品查询',
 'SELECT 项目名称, 费用单价, 费用单位 FROM 合同附加费赔偿费约定表
   WHERE 合同编号 = @sno AND 费用类型 = @type AND 材料类别 = @material ORDER BY 序号'),

-- Contract suspension periods
('proc合同报停日期查询',
 'SELECT 起始日期, 结束日期 FROM 合同报停日期 WHERE 合同编号 = @sno ORDER BY 起始日期'),
('proc合同报停日期删除约定',
 'DELETE FROM 合同报停日期 WHERE 合同编号 = @sno'),
('proc合同报停日期增加约定',
 'INSERT INTO 合同报停日期 (合同编号, 起始日期, 结束日期) VALUES (@sno, @start, @end)'),

-- Bills
('proc指定合同的租赁账单',
 'SELECT * FROM 合同租赁账单 WHERE 合同编号 = @sno AND 租还方式 = ''租出''
   ORDER BY 租赁日期, 账单编号, 序号'),
('proc指定合同的归还账单',
 'SELECT * FROM 合同租赁账单 WHERE 合同编号 = @sno AND 租还方式 = ''归还''
   ORDER BY 租赁日期, 账单编号, 序号'),
('proc租赁账单新增',
 'INSERT INTO 合同租赁账单 (合同编号, 账单编号, 租赁日期, 助记编码, 材料类别, 材料规格,
                          租借件数, 件数单位, 租借数量, 数量单位, 租金单价, 租金单位,
                          预付押金, 已付租金, 已付运费, 附加费项目, 附加费金额, 备注,
                          账单类型, 租金单价小数位数, 系数小数位数, 租还方式, 赔偿标志)
  VALUES (@sno, @billno, @rdate, @alias, @name, @mtype,
          @piece, @pieceunit, @nums, @numunit, @price, @priceunit,
          @paysecurity, @payrent, @paytransport, @projectname, @cashyuan, @xnote,
          @billtype, @fractbits, @coefffractbits, ''租出'', 0)'),
('proc租赁账单删除',
 'DELETE FROM 合同租赁账单 WHERE 序号 = @id'),
('proc归还账单新增',
 'INSERT INTO 合同租赁账单 (合同编号, 账单编号, 租赁日期, 助记编码, 材料类别, 材料规格,
                          租借件数, 件数单位, 租借数量, 数量单位, 租金单价, 租金单位,
                          备注, 账单类型, 附加费金额, 附加费项目, 赔偿标志, 系数小数位数, 租还方式)
  VALUES (@sno, @billno, @xdate, @alias, @name, @mtype,
          @piece, @pieceunit, @nums, @numunit, @price, @priceunit,
          @xnote, @billtype, @ex_cash, @ex_name, @pc_flag, @coefffractbits, ''归还'')'),
('proc归还账单删除_by账单序号',
 'DELETE FROM 合同租赁账单 WHERE 序号 = @xh'),
('proc取合同账单ByID',
 'SELECT * FROM 合同租赁账单 WHERE 序号 = @id'),

-- Fee templates
('proc取附加费项目类别',
 'SELECT DISTINCT 项目名称 FROM 附加费模板 ORDER BY 项目名称'),
('proc取赔偿费项目类别',
 'SELECT DISTINCT 项目名称 FROM 赔偿费模板 ORDER BY 项目名称'),
('proc特定物品附加费项目列表',
 'SELECT 物品名称, 项目名称, 费用单位 FROM 附加费模板 WHERE 物品名称 = @material ORDER BY 项目编号'),
('proc特定物品赔偿费项目列表',
 'SELECT 物品名称, 项目名称, 费用单位 FROM 赔偿费模板 WHERE 物品名称 = @material ORDER BY 项目编号'),
('proc附加费项目单位查询',
 'SELECT * FROM 附加费模板 WHERE 物品名称 = @material AND 项目名称 = @project ORDER BY 项目编号'),
('proc赔偿费项目单位查询',
 'SELECT * FROM 赔偿费模板 WHERE 物品名称 = @material AND 项目名称 = @project ORDER BY 项目编号'),
('proc归还明细_附加费项目类别查询',
 'SELECT 项目名称 FROM 附加费模板 WHERE 物品名称 = @xm ORDER BY 项目编号'),
('proc归还明细_赔偿费项目类别查询',
 'SELECT 项目名称 FROM 赔偿费模板 WHERE 物品名称 = @xm ORDER BY 项目编号'),

-- Materials and specs
('proc取材料类别',
 'SELECT 物品名称, 租金单位 FROM 物品表 WHERE 使用标志 = 1 ORDER BY 物品名称'),
('proc取物品规格助记符',
 'SELECT 规格表.自动编码, 规格表.物品名称, 规格表.规格名称, 规格表.助记编码, 规格表.件数单位,
         规格表.数量单位, 规格表.系数, 物品表.租金单位, 规格表.小数点位数
    FROM 规格表, 物品表
   WHERE 规格表.物品名称 = 物品表.物品名称
   ORDER BY 规格表.物品名称, 规格表.规格名称'),
-- 选择项 is overwritten by the caller, so it only has to be a text column.
('proc在用物品规格表',
 'SELECT substr(ifnull(规格表.助记编码, '''') || ''        '', 1, 8) || ifnull(规格表.物品名称, '''')
             || ''  '' || ifnull(规格表.规格名称, '''') AS 选择项,
         规格表.助记编码, 规格表.系数, 规格表.数量单位, 规格表.件数单位, 规格表.自动编码,
         规格表.物品名称, 规格表.规格名称
    FROM 规格表, 物品表
   WHERE 规格表.物品名称 = 物品表.物品名称 AND 物品表.使用标志 = 1
   ORDER BY 规格表.助记编码, 规格表.物品名称, 规格表.规格名称'),
('pro检索规格表By物品名称And规格名称',
 'SELECT * FROM 规格表 WHERE 物品名称 = @m AND 规格名称 = @s ORDER BY 自动编码'),
('proc取助记编码和系数By物品名称And规格名称',
 'SELECT 助记编码, 系数 FROM 规格表 WHERE 物品名称 = @m AND 规格名称 = @s ORDER BY 自动编码'),
('proc取类别中的最大序号规格',
 'SELECT 件数单位, 数量单位 FROM 规格表 WHERE 物品名称 = @material ORDER BY 自动编码 DESC LIMIT 1'),
('pro取系数的小数点位数',
 'SELECT 小数点位数 FROM 规格表 WHERE 物品名称 = @material AND 规格名称 = @spec ORDER BY 自动编码');


-- =====================================================================
-- Seed: the administrator (权限 0) with every permission.
-- =====================================================================

INSERT INTO 用户表 (用户名, 密码, 权限) VALUES ('admin', 'admin', 0);

INSERT INTO 权限表 (用户名, 合同管理, 租赁账单, 归还账单, 库存管理, 材料规格, 附赔费模板,
                    租金结算, 统计报表, 用户管理, 数据备份)
VALUES ('admin', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
