CREATE TABLE Patient (PtNo TEXT PRIMARY KEY);
CREATE TABLE PatientCaution (PtNo TEXT, Ptc_Stop TEXT, msg TEXT);
CREATE TABLE IPAdmission (IpNo TEXT PRIMARY KEY, PtNo TEXT, HoCode TEXT, AdmissionDate DATETIME, Discharged TEXT);
CREATE TABLE OPBill (PtNo TEXT, BillDate DATETIME);
-- Status: 'P' pending, 'C' completed.
CREATE TABLE PharmacyRequisition (ReqNo TEXT PRIMARY KEY, PtNo TEXT, IpNo TEXT, ReqType TEXT, Status TEXT);
CREATE TABLE PharmacyRequisitionItem (ReqNo TEXT, Item TEXT, Qty INTEGER);
CREATE TABLE UserRights (HoCode TEXT, UserCode TEXT, Module TEXT, MenuCode TEXT, AddRight TEXT, DeleteRight TEXT);
