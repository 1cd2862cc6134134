// Compared with a unit type's movement rule, so it names the same values; Spin is infantry.
global using InfantryDeathAnimation = MovementRules;
