<?xml version="1.0" ?>
<Profile>
  <Round>
    <In>3</In>
    <Wait>1</Wait>
    <WarnMsg>secondsout.wav</WarnMsg>
    <WarnOffset>30</WarnOffset>
  </Round>
  <Round>
    <In>2</In>
    <Wait>1</Wait>
  </Round>
</Profile>
