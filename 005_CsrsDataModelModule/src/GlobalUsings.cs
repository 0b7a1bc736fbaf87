// The ModelManager pieces name the enumerations of Csrs.Common.CommonEntities.Enumeration
// through that namespace's last part (Enumeration.FrameType, Enumeration.ShipType ...).
global using Enumeration = Csrs.Common.CommonEntities.Enumeration;
