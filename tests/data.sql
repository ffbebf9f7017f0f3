INSERT INTO Patient VALUES ('P1'), ('P2'), ('P3'), ('P4'), ('P5'), ('P6'), ('P7');
INSERT INTO IPAdmission VALUES
    ('IP0', 'P1', 'H1', '2023-11-20 09:30:00', 'Y'),
    ('IP1', 'P1', 'H1', '2024-03-05 14:15:09', 'N'),
    ('IP3', 'P3', 'H1', '2024-03-01 08:00:00', 'N'),
    ('IP4', 'P4', 'H1', '2024-03-02 10:00:00', 'N'),
    ('IP5', 'P5', 'H1', '2024-03-03 11:00:00', 'N'),
    ('IP6', 'P6', 'H1', '2024-03-04 12:00:00', 'N'),
    ('IP7', 'P7', 'H1', 'unknown', 'N');
INSERT INTO PatientCaution VALUES ('P3', 'Y', 'Unpaid dues'), ('P4', 'N', 'Allergy');
INSERT INTO OPBill VALUES ('P1', '2024-03-05 14:00:00'), ('P5', '2024-03-04 09:00:00'), ('P6', '2024-03-04 12:00:00');
INSERT INTO PharmacyRequisition VALUES
    ('R1', 'P1', 'IP1', 'D', 'C'), ('R2', 'P1', 'IP1', 'D', 'C'), ('R0', 'P1', 'IP0', 'D', 'C'), ('R5', 'P5', 'IP5', 'D', 'P');
INSERT INTO PharmacyRequisitionItem VALUES ('R1', 'Paracetamol', 10), ('R1', 'Amoxicillin', 14), ('R2', 'Saline', 2), ('R0', 'Insulin', 1);
INSERT INTO UserRights VALUES ('H1', 'U1', 'IP', 'DISCHARGEENTRY', 'Y', 'Y');
